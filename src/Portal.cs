/*
 * Teleports an object tagged "Ball" to a linked portal, keeping its height and moving only x and
 * z. Before the move it turns off the target portal's bPortalEnable. The ball's arrival there then
 * only re-arms that portal instead of sending the ball back, so each pair passes a ball in one
 * direction per entry.
 */
using UnityEngine;
public class Portal : MonoBehaviour
{
	public GameObject LinkPortal;
	public GameObject PortalWhirlpool;
	public bool bPortalEnable = true;
	public bool bUsePortall = true;
	
	
	void Start()
	{
		
		// With bUsePortall off, the collider and the whirlpool effect are disabled, so the portal
		// never triggers.
		if(!bUsePortall)
		{
			Collider colPortal = GetComponent<Collider>();
			if (colPortal != null) 
			colPortal.enabled = false;
			if( PortalWhirlpool != null)
			PortalWhirlpool.SetActive( false );
		}
		
	}
	void Update()
	{
	}
	void OnTriggerEnter( Collider col )
	{
		if( (col.tag == "Ball") && (LinkPortal != null))
		{
			if( bPortalEnable )
			{
				Vector3 vPosBall = col.transform.position;
				EffectManager.instace.InitEffect( EnumEffectType.FLASH, vPosBall );
				
				vPosBall.x = LinkPortal.transform.position.x;
				vPosBall.z = LinkPortal.transform.position.z;
				LinkPortal.GetComponent<Portal>().bPortalEnable = false;
				col.transform.position = vPosBall;
				SoundManager.instance.PlaySound( enumSoundType.SOUND_PORTAL_01 ); //Sound
				EffectManager.instace.InitEffect( EnumEffectType.FLASH_AND_SPARK, vPosBall );
			}
			else
			bPortalEnable = true;
		}
	}
}
