/*
 * Moves a spawned spell along a fixed direction at fSpeed units per second. It moves only once
 * SetFlyDirect has been called, and the object is destroyed time seconds after it starts.
 * ApplySpell plays the pickup sound and effects, spawns the optional hit prefab and destroys the
 * spell at once.
 */
using UnityEngine;
public class SpellUnit : MonoBehaviour
{
	public float fSpeed;
	private Vector3 v_FlyDirect;
	public EnumSpellType en_SpellType;
	
	public GameObject m_HitEffectPrefab;
	
	public float time = 2.0f; //Time that destruction, after the appearance
	public float fFlyDelayTime = 2.0f;
	private int iSefFly = 0;
	
	void Start()
	{
		Destroy(gameObject, time);
	}
	void Update()
	{
		if( iSefFly == 1 )
		{
			// Steps are scaled by frame time; for example, speed 10 at 0.02 s per frame moves 0.2
			// units along the direction.
			transform.position = transform.position + (v_FlyDirect * (fSpeed * Time.deltaTime) );
	    }
	}
	public void SetFlyDirect( Vector3 v_CurentFlyDirect )
	{
		v_FlyDirect = v_CurentFlyDirect;
		iSefFly = 1;
	}
	public void ApplySpell()
	{
		SoundManager.instance.PlaySound( enumSoundType.SOUND_GET_SPELL ); //Sound
		EffectManager.instace.InitEffect( EnumEffectType.GET_MAGIC, transform.position );
				
			
		if( m_HitEffectPrefab != null )
		{
			Instantiate( m_HitEffectPrefab, transform.position, Quaternion.identity );
		}
		
		Destroy( gameObject );
	}
}
