/*
 * Plays a ghost's legacy Animation clips as a small state machine: Update calls whichever method
 * the animationState delegate holds, once per frame. Each clip-playing state plays its clip at the
 * configured speed. Once the clip's normalizedTime passes 0.95, it points the delegate at the next
 * state. All of these states except CastSpell also set an int completion flag for the owning ghost
 * to poll. CastSpell leads into MeleeAttack, which leads into Idle, and TakeDamage and Die also
 * hand over to Idle, whose method does nothing.
 */
using UnityEngine;

public class Ghost_Animator : MonoBehaviour
{
    public delegate void AnimationHandle();

    /// <summary>
    /// Pairs a clip with the playback speed that its state method writes to the clip's Animation
    /// state every frame.
    /// </summary>
    [System.Serializable]
    public class AnimationSet
    {
        public AnimationClip animation;
        public float speedAnimation = 1.0f;
    }

    public Transform tr_MainDirect;

    /// <summary>
    /// Completion flags are 0 or 1. In this class only Start writes 0, and only to
    /// iTakeDamageComplete. MeleeAttack, not CastSpell, is what raises iCastSpellComplete.
    /// </summary>
    public int iTakeDamageComplete;
    public int iCastSpellComplete;
    public int iDieComplete;
    public AnimationSet idle = new AnimationSet();
    public AnimationSet flyForward = new AnimationSet();
    public AnimationSet meleeAttack = new AnimationSet();
    public AnimationSet castSpell = new AnimationSet();
    public AnimationSet defend = new AnimationSet();
    public AnimationSet takeDamage = new AnimationSet();
    public AnimationSet die = new AnimationSet();

    public AnimationHandle animationState;

    private float speed_Run = 0;
    private float default_Speed_Run = 1.0f;

    void Start()
    {
        iTakeDamageComplete = 0;
    }

    void Update()
    {
        if (animationState != null)
        {
            animationState();
        }
    }

    public void SetExternalParametr()
    {
        if (tr_MainDirect != null)
        {
            // Slerp with a t of 1.0 returns the target rotation, so this turns the object to face
            // tr_MainDirect at once.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(tr_MainDirect.position - transform.position), 1.0f);
        }
    }

    public void Idle()
    {

    }

    public void FlyForward()
    {

    }

    public void MeleeAttack()
    {
        // Play on a clip that is already playing does not rewind it, so calling this every frame
        // lets normalizedTime keep advancing toward the 0.95 check.
        GetComponent<Animation>().Play(meleeAttack.animation.name);
        GetComponent<Animation>()[meleeAttack.animation.name].speed = meleeAttack.speedAnimation; 
        if (GetComponent<Animation>()[meleeAttack.animation.name].normalizedTime > 0.95f)
        {
            animationState = Idle;
            GetComponent<Animation>().Play(idle.animation.name);
            iCastSpellComplete = 1;
        }
    }

    public void CastSpell()
    {
        GetComponent<Animation>().Play(castSpell.animation.name);
        GetComponent<Animation>()[castSpell.animation.name].speed = castSpell.speedAnimation;

        if (GetComponent<Animation>()[castSpell.animation.name].normalizedTime > 0.95f)
        {
            animationState = MeleeAttack;
            GetComponent<Animation>().Play(meleeAttack.animation.name); 
        }
    }

    public void Defend()
    {
        
    }

    public void TakeDamage()
    {
        GetComponent<Animation>().Play(takeDamage.animation.name);
        GetComponent<Animation>()[takeDamage.animation.name].speed = takeDamage.speedAnimation;
        if (GetComponent<Animation>()[takeDamage.animation.name].normalizedTime > 0.95f)
        {
            iTakeDamageComplete = 1;
            animationState = Idle;
            GetComponent<Animation>().Play(idle.animation.name);
        }
    }

    public void Die()
    {
        GetComponent<Animation>().Play(die.animation.name);
        GetComponent<Animation>()[die.animation.name].speed = die.speedAnimation;
        // Unlike TakeDamage and MeleeAttack, this branch switches the delegate to Idle without
        // starting the idle clip.
        if (GetComponent<Animation>()[die.animation.name].normalizedTime > 0.95f)
        {
            iDieComplete = 1;
            animationState = Idle;
        }
    }
}
