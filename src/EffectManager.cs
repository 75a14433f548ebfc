/*
 * Spawns effect prefabs by type through the static instace, using the enum value as the index into
 * EffectPrefab, with no rotation.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

	public static EffectManager instace;
	public GameObject[] EffectPrefab;
	public EnumEffectType en_EffectList;
	
	void Awake()  {
		instace = this;
	}

	public void  InitEffect(EnumEffectType En_EffectType, Vector3 HitPosVector) {
		if (EffectPrefab != null) {
			// The enum order must match the array order.
			int iCurentEffect = (int)En_EffectType;
			Instantiate(EffectPrefab[iCurentEffect] , HitPosVector , Quaternion.identity);
			if (En_EffectType == EnumEffectType.GET_BONUS)  {
                Debug.Log("GetBonus");
			} 
		}
	} 
}
