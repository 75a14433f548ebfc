/*
 * Scene-wide spawner for pickups, reached through the static instace set in Awake. It maps a bonus
 * type to a prefab and replaces random or unneeded requests with a random choice.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour {

	public static BonusManager instace;
	public  enum_Bonus  en_BonusList;
	public  GameObject[] m_BonusList;

	void Awake()  {
		instace = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddBonus(enum_Bonus en_CurentBonus, Vector3 HitPosVector) {
		if (m_BonusList != null)  {
			int iCurentBonus;
			if (en_CurentBonus != enum_Bonus.BONUS_RANDOM) {
				// The enum value is used directly as the index into m_BonusList, so the prefab
				// order must match the enum. A life bonus requested at full life becomes a random
				// one.
				iCurentBonus = (int)en_CurentBonus;
				if (en_CurentBonus == enum_Bonus.BONUS_LIFE)  {
					if (GameParameter.instace.iLifePoint == GameParameter.instace.iLaunchLife)  {
						iCurentBonus = (int)GetRandomBonus();
					}
				} 
			} else {
				iCurentBonus = (int)GetRandomBonus();
			}
			GameObject m_Current  = Instantiate(m_BonusList[iCurentBonus] , HitPosVector , m_BonusList[iCurentBonus].transform.rotation);
			m_Current.GetComponent<Bonus>().SetBonus((enum_Bonus)iCurentBonus, HitPosVector);
		}
	} 


	public enum_Bonus GetRandomBonus()  {
		int iCurentBonus;
		// Half of the picks are coins. The rest are uniform over BONUS_SIZE through
		// BONUS_MEGA_BALL inclusive, hence the + 1 for the exclusive upper bound.
		int iRandomValue = Random.Range(0, 2);
		if (iRandomValue == 1) {
			iCurentBonus = (int)enum_Bonus.BONUS_COIN;
		} else {
			int iMinValue = (int)enum_Bonus.BONUS_SIZE;
			int iMaxValue = (int)enum_Bonus.BONUS_MEGA_BALL + 1;
			iCurentBonus = Random.Range(iMinValue, iMaxValue);
		}
		return (enum_Bonus)iCurentBonus;
	}
}
