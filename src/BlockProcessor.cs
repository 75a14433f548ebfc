/*
 * Runs a destructible block with several visual stages. Each hit lowers a life count, shows the
 * child object for the remaining life, and plays a sound and effect chosen by the collider type
 * passed in. At zero life the block plays its destruction effects, may act on a linked influence
 * object, drops a bonus and removes itself. It can also patrol back and forth between two marker
 * points. The shared enemy and neutralized-block counters in GameParameter follow its lifetime.
 */
using UnityEngine;

public class BlockProcessor : MonoBehaviour {

	/// <summary>
	/// Visual stages ordered by remaining life. Index iNumLife - 1 is the one shown, so the last
	/// element is the full-health look and element 0 is the final stage before destruction.
	/// </summary>
	public  GameObject[] m_Blocks;
	public  int iNumLife = 1;
	public  int iNumBlocks = 1;

	public bool bRandomRotateZ;
	public bool bRandomRotateXY;
	public  GameObject mInfluenceObj;
	public  enum_Bonus en_CurentBonus;
	public  enumColliderType en_ColliderType;

    public bool bUseMove = false;
	public float fWayPointDistance = 0;
	public float fSpeed = 1.0f;
	/// <summary>
	/// Fraction of the current leg covered per second, set by SetFlyParametr.
	/// </summary>
	private float fFlySpeed = 0;
	public GameObject LeftPoinShift, RightPoinShift;
	public Vector3 t_LeftPoinShift = Vector3.zero, t_RightPoinShift = Vector3.zero;
	public Vector3 v_EndMarkerPos = Vector3.zero, v_StartMarkerPos = Vector3.zero;
	public int  iFlyDirect = 0;

	/// <summary>
	/// Guards BlocksDestroy so the enemy counter is decremented and the block destroyed only once,
	/// even if more hits arrive before Unity removes the object at the end of the frame.
	/// </summary>
	private bool bUseBlock = true;

	void Start () {
		// The inspector life value is overridden, so life starts at one point per stage.
		// iNumBlocks keeps that original count for SwitchBlocks.
		iNumLife  = m_Blocks.Length;
		iNumBlocks = iNumLife;
		// Marker positions are cached before the markers are hidden. With iFlyDirect still 0, the
		// first leg heads to the left marker.
		if (bUseMove)  {
			t_LeftPoinShift = LeftPoinShift.transform.position;
			t_RightPoinShift = RightPoinShift.transform.position;
			LeftPoinShift.SetActive(false);
			RightPoinShift.SetActive(false);
			SetFlyParametr();
		}
		GameParameter.instace.iEnemyCounter++;
		int i;
		int iCurent = iNumLife - 1;
		float fRandomAngleX = 0;
		float fRandomAngleZ = 0;
		float fRandomAngleY = 0;
		if (iNumLife  > 0)  {
			if (bRandomRotateZ) {
                // Random.Range with int arguments excludes the upper bound, so each angle is 0,
                // 90, 180 or 270 degrees. One set of angles is shared by every stage so they stay
                // aligned when swapped, and bRandomRotateXY only matters when bRandomRotateZ is
                // set.
                fRandomAngleY = 90.0f* UnityEngine.Random.Range(0, 4);
				if (bRandomRotateXY) {
                    fRandomAngleX = 90.0f * UnityEngine.Random.Range(0, 4);
                    fRandomAngleZ = 90.0f * UnityEngine.Random.Range(0, 4);
				} 
			}
			for (i = 0; i < iNumLife; i++) {
				if (bRandomRotateZ) {
                    m_Blocks[i].transform.Rotate(fRandomAngleX, fRandomAngleY, fRandomAngleZ, Space.World);
				}
			    m_Blocks[i].SetActive(false);
			} 
			// Only the full-health stage stays visible. With an empty m_Blocks this whole step is
			// skipped, but the enemy counter above was still incremented.
			m_Blocks[iCurent].SetActive(true);
		}
	}

	void Update () 	{
		if (bUseMove)  {
			// fWayPointDistance is reused here as normalized progress from 0 to 1 along the
			// current leg, advancing by fFlySpeed per second.
			fWayPointDistance += Time.deltaTime * fFlySpeed;
			if (fWayPointDistance < 1.0f)  {
				transform.position = Vector3.Lerp(v_StartMarkerPos, v_EndMarkerPos, fWayPointDistance);
			} else {
				// On arrival the direction flips and the position snaps to the exact end marker,
				// so the next leg starts from there.
				fWayPointDistance = 1;
				if (iFlyDirect == 1) {
					iFlyDirect = 0;
				} else {
					iFlyDirect = 1;
				}
				transform.position = v_EndMarkerPos;
				SetFlyParametr();
			}
		} 
	}

	/// <summary>
	/// The en_ColliderType parameter hides the field of the same name, so sounds and effects follow
	/// the caller's value. Example with three stages: a hit of 1 takes life from 3 to 2 and shows
	/// m_Blocks[1], while a hit of 3 or more destroys the block.
	/// </summary>
	public void ChangeLife(int iLifePoints, enumColliderType en_ColliderType)  {
		iNumLife  -= iLifePoints;
		// While the mega ball is active, any hit destroys the block whatever its remaining life.
		if (GameParameter.instace.iMegaBall == 1) {
			iNumLife = 0;
		}
		if (iNumLife < 1) {
			if (bUseBlock) {
				GameParameter.instace.iEnemyCounter--;
				BlocksDestroy(en_ColliderType);
				bUseBlock = false;
			}
		} else {
			SwitchBlocks();	
			// Hit effects appear slightly above the block's pivot.
			Vector3 vCurentPosAsh = new Vector3(transform.position.x, transform.position.y + 0.51f, transform.position.z);
			// Metal blocks get only the effect and power banks a different effect. Other types,
			// such as COLLIDER_EXPLODE, get nothing on a non-fatal hit.
			switch (en_ColliderType) 	{
				case enumColliderType.COLLIDER_STONE : 
					SoundManager.instance.PlaySound(enumSoundType.SOUND_STONE_BLOCK_01);
					EffectManager.instace.InitEffect(EnumEffectType.BIG_ASHES_CLOUD, vCurentPosAsh);
					break;
				case enumColliderType.COLLIDER_METALL : 
					EffectManager.instace.InitEffect(EnumEffectType.BIG_ASHES_CLOUD, vCurentPosAsh);
					break;
				case enumColliderType.COLLIDER_WOOD : 
					SoundManager.instance.PlaySound(enumSoundType.SOUND_WOOD_BLOCK_01);
					EffectManager.instace.InitEffect(EnumEffectType.BIG_ASHES_CLOUD, vCurentPosAsh);
					break;
				case enumColliderType.COLLIDER_JUG : 
					SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_JUG_01);
					EffectManager.instace.InitEffect(EnumEffectType.BIG_ASHES_CLOUD, vCurentPosAsh);
					break;
				case enumColliderType.COLLIDER_SPIRIT_JUG : 
					SoundManager.instance.PlaySound(enumSoundType.SOUND_CRACK_JUG_01);
					EffectManager.instace.InitEffect(EnumEffectType.BIG_ASHES_CLOUD, vCurentPosAsh);
					break;
				case enumColliderType.COLLIDER_SARCOPFAGUS : 
					SoundManager.instance.PlaySound(enumSoundType.SOUND_WOOD_BLOCK_01);
					EffectManager.instace.InitEffect(EnumEffectType.BIG_ASHES_CLOUD, vCurentPosAsh);
					break;
                case enumColliderType.COLLIDER_POWER_BANK:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_LIGHTING_01);
                    EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosAsh);
                    break;
                default	: 
					break;
			}
		}
	}
	
	public void SwitchBlocks()  {
		int i;
		// Requires 1 <= iNumLife <= iNumBlocks, otherwise the index is out of range. ChangeLife
		// only calls it with at least one life left.
		int iCurent = iNumLife - 1;
		for (i = 0; i < iNumBlocks; i++) {
			m_Blocks[i].SetActive(false);
		}
		m_Blocks[iCurent].SetActive(true);
	}

	public void BlocksDestroy(enumColliderType en_ColliderType)  {
		// Effects spawn 0.60 above the pivot, and the bonus later goes 0.5 higher still.
		Vector3 vCurentPosVectr = new Vector3(transform.position.x, transform.position.y + 0.60f, transform.position.z);	
		EffectManager.instace.InitEffect(EnumEffectType.EXPLODE_SMOKE, vCurentPosVectr);
		switch (en_ColliderType) 	{
			case enumColliderType.COLLIDER_STONE : 
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_STONE_BLOCK_01);
				EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosVectr);
				break;
			case enumColliderType.COLLIDER_METALL : 
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_METALL_BLOCK_01);
				EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosVectr);
				break;
			case enumColliderType.COLLIDER_WOOD : 
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_WOOD_BLOCK_01);
				EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosVectr);
			break;
			case enumColliderType.COLLIDER_JUG : 
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_JUG_01);
				EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosVectr);
				break;
			case enumColliderType.COLLIDER_SPIRIT_JUG : 
				// The linked object must carry a PharaohGhost component. A ghost that is already
				// dead is left alone.
				GameParameter.instace.iGhostCounter++;
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_JUG_01);
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_SPIRIT_JUG_01);
				EffectManager.instace.InitEffect(EnumEffectType.SPIRIT_JUG_DEATH, vCurentPosVectr);
				if (mInfluenceObj != null)  {
					if (! mInfluenceObj.GetComponent<PharaohGhost>().b_IsDie) {
						mInfluenceObj.GetComponent<PharaohGhost>().SetGhostDie();
					}
				}			
				break;
			case enumColliderType.COLLIDER_SARCOPFAGUS : 
				EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosVectr);
				SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_WOOD_BLOCK_01);
				if (mInfluenceObj != null) {
					// The ghost rises only when it has been woken and is not dead.
					if (mInfluenceObj.GetComponent<PharaohGhost>().b_WakeUp) {
						if  (! mInfluenceObj.GetComponent<PharaohGhost>().b_IsDie) {
							mInfluenceObj.GetComponent<PharaohGhost>().SetGhostActive();
							EffectManager.instace.InitEffect(EnumEffectType.GHOST_ARISE, vCurentPosVectr);
							SoundManager.instance.PlaySound(enumSoundType.SOUND_RISE_MUMMY_01);
						}
					}
				}
			break;

            case enumColliderType.COLLIDER_POWER_BANK:
                if (mInfluenceObj != null)
                {
                    // The linked object is hidden rather than destroyed, and the sound plays only
                    // when an object is linked.
                    mInfluenceObj.SetActive(false);
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_POWER_BANK_01);
                }
                break;

            case enumColliderType.COLLIDER_EXPLODE:
                if (mInfluenceObj != null)
                {
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_JUG_FLAMABLE_01);
                    EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosVectr);
                    // A new copy of the linked object is spawned at the block with the block's
                    // rotation.
                    Instantiate(mInfluenceObj, transform.position, transform.rotation);
                    Debug.Log("Explosive");
                }
                break;

            default	: 
				break;
		}
		vCurentPosVectr.y += 0.5f;
		if (en_CurentBonus != enum_Bonus.BONUS_NONE) {
			BonusManager.instace.AddBonus(en_CurentBonus, vCurentPosVectr);
		} else {
			// Range(0, 3) yields 0, 1 or 2, so a block with no preset bonus drops a coin one time
			// in three.
			int iRandomValue = Random.Range(0, 3);
			if (iRandomValue == 1) {
				BonusManager.instace.AddBonus(enum_Bonus.BONUS_COIN, vCurentPosVectr);
			}
		}
		GameParameter.instace.iNeiNeutralizeBlocks++;
		if (gameObject != null)  {
			Destroy(gameObject);
		} 
	}

	private void SetFlyParametr()  {	
       Vector3 v_CurentPos = transform.position;
       // iFlyDirect 1 targets the right marker; any other value targets the left.
       if (iFlyDirect == 1)  {
			v_EndMarkerPos = t_RightPoinShift;
		}  else  {
			v_EndMarkerPos = t_LeftPoinShift;
		}
		// Example: 4 units from the target at fSpeed 2 gives fFlySpeed = 1 / (4 / 2) = 0.5, so the
		// leg takes 2 seconds. fSpeed therefore acts as units per second.
		fWayPointDistance = Vector3.Distance(v_EndMarkerPos, v_CurentPos);
		fFlySpeed = 1.0f / (fWayPointDistance / fSpeed);
		// Progress restarts at zero from the current position, so Update's Lerp begins where the
		// previous leg ended.
		fWayPointDistance = 0;
		v_StartMarkerPos = v_CurentPos;
	}
}
