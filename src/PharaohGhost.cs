/*
 * Runs one ghost enemy as a state machine in Update. It waits, rising out of the ground if it
 * starts below y 0, then flies back and forth between the left and right shift points. Ball hits
 * while flying start the animator's damage clip, and each finished damage clip adds anger. Once
 * anger passes fMaxAngryLevel, the ghost prepares, creates a spell from SpellManager, carries it
 * at m_SpellDummy and launches it toward the bat's position. It steers Ghost_Animator by setting
 * its animationState delegate and polls that object's completion flags, zeroing the damage and
 * cast flags it has used. SetGhostDie is the way into the dying states.
 */
using UnityEngine;

public class PharaohGhost : MonoBehaviour
{
    public bool b_WakeUp = true;

    public enum_GhostType en_GhostType;

    public enumPharaohState en_PharaohState;

    public Ghost_Animator m_Ghost_Animator;

    public GameObject m_Ghost;

    /// <summary>
    /// One timer reused by several states: it counts down in idle, and counts up from 0 in the
    /// prepare and cast states.
    /// </summary>
    private float fTimeDaley = 0;

    /// <summary>
    /// fWayPointDistance briefly holds a leg's length inside SetFlyParametr. Otherwise it is the 0
    /// to 1 progress along the current leg, advanced by fFlySpeed per second.
    /// </summary>
    public float fWayPointDistance;
    private float fFlySpeed;

    public Transform t_LeftPoinShift;
    public Transform t_RightPoinShift;

    /// <summary>
    /// These are the ends of the current flying leg, used as the endpoints of the Lerp.
    /// </summary>
    public Vector3 v_EndMarkerPos;
    public Vector3 v_StartMarkerPos;

    public int iFlyDirect; // 0 - left, 1 - right;

    /// <summary>
    /// Anger rises by 25 with each finished damage clip and decays by 5 per second while flying.
    /// </summary>
    public float fAngryLevel = 0;

    public float fMaxAngryLevel = 0;

    private Vector3 v_Shift;

    /// <summary>
    /// Shared between facing and spell aiming: the flying state turns toward it, and the spell
    /// states overwrite it with the direction to the bat.
    /// </summary>
    private Vector3 v_FlyDirection;

    public bool b_IsDie;

    /// <summary>
    /// This holds the spell created by SpellEmit until the cast state launches it and drops the
    /// reference.
    /// </summary>
    private GameObject m_SpellUnit;

    public GameObject m_SpellDummy;

    void Start()
    {
        en_PharaohState = enumPharaohState.PHARAOH_IDLE;
        // The int Random.Range excludes its upper bound, so the first wait is a whole number from
        // 1 to 5 seconds.
        fTimeDaley = 1 + Random.Range(0, 5);

        iFlyDirect = Random.Range(0, 2);
        SetFlyParametr();
        m_Ghost_Animator.animationState = m_Ghost_Animator.Idle;
        fAngryLevel = 0;

        // A ghost placed below ground rises in the idle state until it reaches y 0.
        if (transform.position.y < 0)
        {
            b_WakeUp = true;
        }
        else
        {
            b_WakeUp = false;
        }
    }

    void Update()
    {
        switch (en_PharaohState)
        {
            case enumPharaohState.PHARAOH_IDLE:
                fTimeDaley -= Time.deltaTime;
                if (fTimeDaley < 0)
                {
                    fTimeDaley = 0;
                    en_PharaohState = enumPharaohState.PHARAOH_FLY;
                }

                // The rise is 1.5 units per second and happens only in this state. If the wait
                // ends first, the ghost leaves idle at whatever height it has reached.
                if (b_WakeUp)
                {
                    Vector3 vTemPos = transform.position;
                    vTemPos.y += 1.5f * Time.deltaTime;
                    if (vTemPos.y > 0)
                    {
                        b_WakeUp = false;
                        vTemPos.y = 0;
                    }

                    transform.position = vTemPos;

                }

                // A die clip that finished while the animator was idle moves straight to the final
                // state.
                if (m_Ghost_Animator.iDieComplete == 1)
                {
                    en_PharaohState = enumPharaohState.PHARAOH_DIET;
                }

                break;

            case enumPharaohState.PHARAOH_FLY:

                fWayPointDistance += Time.deltaTime * fFlySpeed;

                if (fAngryLevel > 0)
                {
                    fAngryLevel -= Time.deltaTime * 5;
                }

                if (fWayPointDistance < 1)
                {
                    // Progress runs from 0 to 1 over the leg, so the position moves at a constant
                    // speed between the two markers.
                    transform.position = Vector3.Lerp(v_StartMarkerPos, v_EndMarkerPos, fWayPointDistance);
                }
                else
                {
                    // At the end of a leg the direction flips, and SetFlyParametr starts a new leg
                    // from the current position.
                    fWayPointDistance = 1;
                    if (iFlyDirect == 1)
                    {
                        iFlyDirect = 0;
                    }
                    else
                    {
                        iFlyDirect = 1;
                    }

                    SetFlyParametr();
                }

                // A turn rate of 1.0 times deltaTime makes the turn gradual, taking several
                // seconds rather than snapping.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v_FlyDirection), 1.0f*Time.deltaTime);

                // Anger is applied when the damage clip finishes, not at the moment of the hit.
                // Clearing the flag makes each finished clip count once.
                if (m_Ghost_Animator.iTakeDamageComplete == 1)
                {
                    CheckAngryState();
                    m_Ghost_Animator.iTakeDamageComplete = 0;
                }

                break;

            case enumPharaohState.PHARAOH_PREPARE_CAST_SPELL:
                fTimeDaley += Time.deltaTime;
                // The ghost waits 1.1 s facing the bat before it starts the cast clip and creates
                // the spell.
                if (fTimeDaley > 1.1f)
                {
                    fTimeDaley = 0;
                    en_PharaohState = enumPharaohState.PHARAOH_CAST_SPELL;
                    m_Ghost_Animator.animationState = m_Ghost_Animator.CastSpell;

                    SoundManager.instance.PlaySound(enumSoundType.SOUND_GHOST_ANGRY);

                    //Spawn SpellEmitter
                    Vector3 v_EmitPos;
                    // Without a dummy object, the spell appears 0.6 units above the ghost's
                    // origin.
                    if (m_SpellDummy != null)
                    {
                        v_EmitPos = m_SpellDummy.transform.position;
                    }
                    else
                    {
                        v_EmitPos = transform.position;
                        v_EmitPos.y += 0.6f;
                    }

                    int iRand = 0;
                    // Each of the three ghost types picks one of its two spells with equal chance.
                    // Any other type creates no spell, and the cast state then has nothing to move
                    // or launch.
                    switch (en_GhostType)
                    {
                        case enum_GhostType.GHOST_PHARAOH:
                            iRand = Random.Range(0, 2);
                            if (iRand == 0)
                            {
                                SpellEmit(EnumSpellType.SPELL_BAT_ROTATE, v_EmitPos);
                            }

                            if (iRand == 1)
                            {
                                SpellEmit(EnumSpellType.SPELL_DARK_CLOUD, v_EmitPos);
                            }
                            break;
                        case enum_GhostType.GHOST_PRIEST:
                            iRand = Random.Range(0, 2);
                            if (iRand == 0)
                            {
                                SpellEmit(EnumSpellType.SPELL_MIN_BALL, v_EmitPos);
                            }

                            if (iRand == 1)
                            {
                                SpellEmit(EnumSpellType.SPELL_BAT_SIZE_RANDOM, v_EmitPos);
                            }
                            break;
                        case enum_GhostType.GHOST_SOLDER:
                            iRand = Random.Range(0, 2);
                            if (iRand == 0)
                            {
                                SpellEmit(EnumSpellType.SPELL_BAT_SIZE_MIN, v_EmitPos);
                            }

                            if (iRand == 1)
                            {
                                SpellEmit(EnumSpellType.SPELL_RANDOM_DIRECT, v_EmitPos);
                            }
                            break;
                    }
                }

                v_FlyDirection = GameParameter.instace.vBatGlobalPos - transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v_FlyDirection), 2.0f * Time.deltaTime);

                break;

            case enumPharaohState.PHARAOH_CAST_SPELL:

                v_FlyDirection = GameParameter.instace.vBatGlobalPos - transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v_FlyDirection), 2.0f * Time.deltaTime);

                if (m_SpellUnit != null && m_SpellDummy != null)
                {
                    // Keeps the spell at the dummy while the ghost turns toward the bat. Without a
                    // dummy, the spell stays where it was created.
                    m_SpellUnit.transform.position = m_SpellDummy.transform.position; // MOVE WITH PHARAOH
                }

                fTimeDaley += Time.deltaTime;
                // After 2 s of carrying, the spell is aimed and released, and the state moves on
                // to wait for the animation to finish.
                if (fTimeDaley > 2.0f)
                {
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_SPELL_SPAWN);
                    fTimeDaley = 0;
                    en_PharaohState = enumPharaohState.PHARAOH_END_CAST_SPELL;

                    if (m_SpellDummy != null)
                    {
                        // The aim point is 0.4 units above the bat, and the unit direction is
                        // measured from the dummy.
                        Vector3 v_Direct = GameParameter.instace.vBatGlobalPos;
                        v_Direct.y += 0.4f;
                        v_FlyDirection = v_Direct - m_SpellDummy.transform.position;
                        v_Direct = v_FlyDirection.normalized;
                        if (m_SpellUnit != null)
                        {
                            m_SpellUnit.GetComponent<SpellUnit>().SetFlyDirect(v_Direct);
                        }
                        m_SpellUnit = null;
                    }
                    else
                    {
                        // Without a dummy, the aim starts from 0.6 above the ghost, where
                        // SpellEmit placed the spell, and points at the bat itself.
                        Vector3 v_Direct = transform.position; // StartPos
                        v_Direct.y += 0.6f; 
                        v_FlyDirection = GameParameter.instace.vBatGlobalPos - v_Direct;
                        v_Direct = v_FlyDirection.normalized;

                        if (m_SpellUnit != null)
                        {
                            m_SpellUnit.GetComponent<SpellUnit>().SetFlyDirect(v_Direct);
                        }
                        m_SpellUnit = null;
                    }

                }
                break;

            case enumPharaohState.PHARAOH_END_CAST_SPELL:

                v_FlyDirection = GameParameter.instace.vBatGlobalPos - transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v_FlyDirection), 2.0f * Time.deltaTime);

                // Ghost_Animator raises this flag when its melee clip finishes, and that clip
                // follows the cast clip. SetFlyParametr then rebuilds the leg and v_FlyDirection,
                // which the spell states used for aiming, before flying resumes.
                if (m_Ghost_Animator.iCastSpellComplete == 1)
                {
                    m_Ghost_Animator.iCastSpellComplete = 0;
                    SetFlyParametr();
                    en_PharaohState = enumPharaohState.PHARAOH_FLY;

                }

                break;

            case enumPharaohState.PHARAOH_DIE:
                // The dying state waits for the die clip. The state that follows has no behaviour,
                // which leaves the ghost in place.
                if (m_Ghost_Animator.iDieComplete == 1)
                {
                    en_PharaohState = enumPharaohState.PHARAOH_DIET;
                }
                break;

            case enumPharaohState.PHARAOH_DIET:

                break;
        }
    }

    /// <summary>
    /// Builds the next leg from the current position toward the left or right shift point, based on
    /// iFlyDirect.
    /// </summary>
    void SetFlyParametr()
    {
        Vector3 v_StartPos = transform.position;
        // The start takes the right point's height, so legs toward either point begin at that
        // height.
        v_StartPos.y = t_RightPoinShift.position.y;
	
        if (iFlyDirect == 1)
        {
            v_FlyDirection = t_RightPoinShift.position - v_StartPos;
            v_EndMarkerPos = t_RightPoinShift.position;
        }
        else
        {
            v_FlyDirection = t_LeftPoinShift.position - v_StartPos;
            v_EndMarkerPos = t_LeftPoinShift.position;
        }

        fWayPointDistance = Vector3.Distance(v_EndMarkerPos, v_StartPos);
        // Progress per second is 0.2 divided by the leg's length, a steady 0.2 units per second.
        // For example, a 4-unit leg gives 0.05 per second and takes 20 s. A zero-length leg gives
        // an infinite float speed, so the leg ends on the next frame.
        fFlySpeed = 1.0f / (fWayPointDistance / 0.2f);
        // The length is only needed for the speed; progress restarts at 0 for the new leg.
        fWayPointDistance = 0;
        v_StartMarkerPos = v_StartPos;
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            // Only a flying ghost reacts to a hit. While preparing or casting a spell, or while
            // dying, hits are ignored.
            if (en_PharaohState == enumPharaohState.PHARAOH_FLY)
            {
                m_Ghost_Animator.animationState = m_Ghost_Animator.TakeDamage;
                SoundManager.instance.PlaySound(enumSoundType.SOUND_GHOST_GET_HIT);
            }
        }
    }

    void CheckAngryState()
    {
        // Each finished damage clip adds 25. With a maximum of 60, three quick hits give 75 and
        // trigger a spell, but anger decays by 5 per second between them. With the default maximum
        // of 0, the first hit is enough.
        fAngryLevel += 25.0f;
        if (fAngryLevel > fMaxAngryLevel)
        {
            en_PharaohState = enumPharaohState.PHARAOH_PREPARE_CAST_SPELL;
            fAngryLevel = 0;
            // Anger and the shared timer are zeroed so that the prepare state counts its 1.1 s
            // from now.
            fTimeDaley = 0;
        }
    }

    public void SetGhostDie()
    {
        m_Ghost_Animator.animationState = m_Ghost_Animator.Die;
        en_PharaohState = enumPharaohState.PHARAOH_DIE;
        b_IsDie = true;
        // Turning off the collider stops further ball hits once the ghost is dying.
        GetComponent<Collider>().enabled = false;
    }


    public void SetGhostActive()
    {
        if (m_Ghost != null)
        {
            m_Ghost.SetActive(true);
        }
    }

    public void SpellEmit(EnumSpellType En_CurentSpellType, Vector3 EmitPosVector)
    {
        if (SpellManager.instace.SpellEmiterList != null)
        {
            // The spell enum's int value is used as an index into SpellEmiterList, so the list
            // order must match the enum order.
            int iIndex = (int)En_CurentSpellType;

            GameObject g_Spell = GameObject.Instantiate(SpellManager.instace.SpellEmiterList[iIndex], EmitPosVector, Quaternion.identity);

            if (g_Spell != null)
            {
                g_Spell.GetComponent<SpellUnit>().en_SpellType = En_CurentSpellType;
            }
            // Stored so that the cast state can carry the spell at the dummy and later launch it.
            m_SpellUnit = g_Spell;
        }
    }
}
