/*
 * Drives a dropped pickup. Once placed by SetBonus it drifts toward negative z at 3 units per
 * second, optionally spinning, and removes itself when it falls 2 units behind the global shift.
 * GetBonus plays the pickup feedback and destroys it.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public Vector3 v_CurentPos = Vector3.zero;
	public enum_Bonus en_BonusType;
	public bool b_BonusRotate;
	public float fRotationSpeed = 10.0f;
	public Vector3 v_RotationSpeed = Vector3.zero;
	
	void Start() {
		// The inspector rotation speed is replaced by 90 degrees per second about z.
		fRotationSpeed = 90.0f;
        v_RotationSpeed.z = fRotationSpeed;
	}
	
	void Update() {
		if (b_BonusRotate)  {
			transform.Rotate(v_RotationSpeed * Time.deltaTime);
		}
		v_CurentPos.z -= Time.deltaTime * 3.0f;
		// Position is rewritten from v_CurentPos every frame, so moving the transform elsewhere
		// has no lasting effect.
		transform.position = v_CurentPos;
		float fRemovePosZ = GameParameter.instace.vGlobalShift.z - 2.0f;
		if (transform.position.z < fRemovePosZ) {
			Destroy(gameObject);
		}
	}

	public void SetBonus(enum_Bonus en_CurentBonusType, Vector3 v_CurentVector) {
		en_BonusType = en_CurentBonusType;
		transform.position = v_CurentVector;
		v_CurentPos = v_CurentVector;
	}

	public void GetBonus() {
		if (en_BonusType == enum_Bonus.BONUS_COIN) {
			SoundManager.instance.PlaySound(enumSoundType.SOUND_GET_COINS);
		} else {
			SoundManager.instance.PlaySound(enumSoundType.SOUND_GET_BONUS);
		}
		EffectManager.instace.InitEffect(EnumEffectType.GET_BONUS, transform.position);
		if (gameObject != null)  {
			Destroy(gameObject);
		} 
	}
}
