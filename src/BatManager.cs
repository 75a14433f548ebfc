/*
 * Moves the bat by the Mouse X axis within ±fRoomHalfWidth while the game plays, at a depth that
 * follows the level's global shift, and launches the waiting ball on Fire1. The size is one active
 * model among m_Bats, and its index is kept in GameParameter.iCurentBat. Size and reversed-control
 * spells start a timer in GameParameter; when it runs out, size 2 and normal controls come back.
 * SetNewGlueBall makes balls and counts them in iBallCounter, and the Delete methods clear balls,
 * bonuses and spells.
 */
using UnityEngine;

/// <summary>
/// The bat: follows the mouse within the room, launches the glued ball, and takes the bonuses and spells that
/// reach its trigger collider.
/// </summary>
public class BatManager : MonoBehaviour
{
	public GameObject[] m_Bats; // one model a size, smallest first
	public GameObject m_BallPrefab;
	public float fRoomHalfWidth = 5.0f;
	public float fSensitivity = 1.0f;
	public float fBatChangeTime = 10.0f;

	/// <summary>
	/// The bat's depth at Start. With the scene's bat at z 2 and a global shift of 30, the bat
	/// stands at z 32.
	/// </summary>
	private float fBatStartZ;
	private int iBatDirect = 1; // -1 while the controls are turned round
	/// <summary>
	/// The ball waiting on the bat; it is cleared at launch, so Fire1 cannot launch it twice.
	/// </summary>
	private Ball m_GlueBall;

	void Start()
	{
		fBatStartZ = transform.position.z;
		SetBatSize(GameParameter.instace.iCurentBat);
	}

	void Update()
	{
		if (GameParameter.instace.isPlaying && !GameParameter.instace.pause) {
			Vector3 vBatPos = transform.position;
			vBatPos.x += Input.GetAxis("Mouse X") * fSensitivity * iBatDirect;
			// With a half width of 5, x 4.8 plus a mouse step of 0.5 is clamped to 5.
			if (vBatPos.x > fRoomHalfWidth) {
				vBatPos.x = fRoomHalfWidth;
			}
			if (vBatPos.x < -fRoomHalfWidth) {
				vBatPos.x = -fRoomHalfWidth;
			}
			vBatPos.z = GameParameter.instace.vGlobalShift.z + fBatStartZ;
			transform.position = vBatPos;
			// Ball reads this to drop any ball more than 1 unit behind the bat.
			GameParameter.instace.vBatGlobalPos = vBatPos;

			if (Input.GetButtonDown("Fire1") && m_GlueBall != null) {
				m_GlueBall.Launch();
				m_GlueBall = null;
			}
		}
		// A spell's change to the bat lasts fBatChangeTime seconds.
		if (!GameParameter.instace.bBatReturn) {
			GameParameter.instace.fBatReturnTime -= Time.deltaTime;
			if (GameParameter.instace.fBatReturnTime <= 0) {
				GameParameter.instace.fBatReturnTime = 0;
				GameParameter.instace.bBatReturn = true;
				iBatDirect = 1;
				SetBatSize(2);
			}
		}
	}

	void SetBatSize(int iBat)
	{
		GameParameter.instace.iCurentBat = iBat;
		// An index outside the array leaves every model hidden.
		for (int i = 0; i < m_Bats.Length; i++) {
			m_Bats[i].SetActive(i == iBat);
		}
	}

	void SetBatChanged()
	{
		GameParameter.instace.bBatReturn = false;
		// A further spell restarts the full timer rather than adding to it.
		GameParameter.instace.fBatReturnTime = fBatChangeTime;
	}

	void SetBallsSize(float fSize)
	{
		foreach (Ball m_Ball in FindObjectsOfType<Ball>()) {
			m_Ball.transform.localScale = Vector3.one * fSize;
		}
	}

	public void SetNewGlueBall()
	{
		GameObject g_Ball = Instantiate(m_BallPrefab, transform.position, Quaternion.identity);
		m_GlueBall = g_Ball.GetComponent<Ball>();
		m_GlueBall.m_BatManager = this;
		// LoseBall takes a life only when this count falls to 0.
		GameParameter.instace.iBallCounter++;
	}

	public void DeleteAllBall()
	{
		foreach (Ball m_Ball in FindObjectsOfType<Ball>()) {
			Destroy(m_Ball.gameObject);
		}
		m_GlueBall = null;
		GameParameter.instace.iBallCounter = 0;
	}

	public void DeleteAllBonus()
	{
		foreach (Bonus m_Bonus in FindObjectsOfType<Bonus>()) {
			Destroy(m_Bonus.gameObject);
		}
	}

	public void DeleteAllSpell()
	{
		foreach (SpellUnit m_Spell in FindObjectsOfType<SpellUnit>()) {
			Destroy(m_Spell.gameObject);
		}
	}

	public void ResetBat()
	{
		SetBatSize(2);
		Vector3 vBatPos = new Vector3(0, transform.position.y, GameParameter.instace.vGlobalShift.z + fBatStartZ);
		transform.position = vBatPos;
		GameParameter.instace.vBatGlobalPos = vBatPos;
		GameParameter.instace.iMegaBall = 0;
		GameParameter.instace.fBatReturnTime = 0;
		iBatDirect = 1;
	}

	public void ChangeSensitivity(float fValue)
	{
		fSensitivity = fValue;
	}

	void OnTriggerEnter(Collider col)
	{
		Bonus m_Bonus = col.GetComponent<Bonus>();
		if (m_Bonus != null) {
			switch (m_Bonus.en_BonusType) {
				case enum_Bonus.BONUS_COIN:
					GameParameter.instace.iCoins++;
					break;
				case enum_Bonus.BONUS_LIFE:
					GameParameter.instace.iLifePoint++;
					break;
				case enum_Bonus.BONUS_SIZE:
					if (GameParameter.instace.iCurentBat < m_Bats.Length - 1) {
						SetBatSize(GameParameter.instace.iCurentBat + 1);
					}
					break;
				case enum_Bonus.BONUS_MEGA_BALL:
					GameParameter.instace.iMegaBall = 1;
					// Scaling from fBallSize rather than the current scale keeps two mega balls at
					// double size.
					if (GameParameter.instace.bUseBigBall) {
						SetBallsSize(GameParameter.instace.fBallSize * 2.0f);
					}
					break;
			}
			m_Bonus.GetBonus();
			GameParameter.instace.iUpdateHut = 1;
		}

		SpellUnit m_Spell = col.GetComponent<SpellUnit>();
		if (m_Spell != null) {
			switch (m_Spell.en_SpellType) {
				case EnumSpellType.SPELL_BAT_SIZE_MIN:
					SetBatSize(0);
					SetBatChanged();
					break;
				case EnumSpellType.SPELL_BAT_SIZE_RANDOM:
					// The integer Range excludes its upper bound, which gives sizes 0 to 3 here.
					SetBatSize(Random.Range(0, m_Bats.Length));
					SetBatChanged();
					break;
				case EnumSpellType.SPELL_BAT_ROTATE:
					iBatDirect = -1;
					SetBatChanged();
					break;
				case EnumSpellType.SPELL_MIN_BALL:
					foreach (Ball m_Ball in FindObjectsOfType<Ball>()) {
						// Halving compounds: two of these spells leave a ball at a quarter of its
						// scale.
						m_Ball.transform.localScale = m_Ball.transform.localScale * 0.5f;
					}
					break;
				case EnumSpellType.SPELL_RANDOM_DIRECT:
					// A glued ball takes its own direction at launch.
					foreach (Ball m_Ball in FindObjectsOfType<Ball>()) {
						// x lies between -1 and 1 with z 1, then the vector is normalized: x 1
						// gives about (0.71, 0, 0.71), 45 degrees off straight ahead.
						m_Ball.v_FlyDirect = new Vector3(Random.Range(-1.0f, 1.0f), 0, 1).normalized;
					}
					break;
			}
			m_Spell.ApplySpell();
			GameParameter.instace.iUpdateHut = 1;
		}
	}
}
