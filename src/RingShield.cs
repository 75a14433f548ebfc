/*
 * Spins a ring at 7 degrees per second around its forward axis when b_RingRotate is on. The
 * direction is picked at random in Start, and the inspector speed is replaced there.
 */
using UnityEngine;
public class RingShield : MonoBehaviour 
{
	public bool b_RingRotate;
	public GameObject m_RatationRing;
	public float fRotateDirect = 5.0f;
	
	void Start()
	{
		fRotateDirect = 7.0f;
		// The integer Range excludes its upper bound, so this yields 0 or 1; 0 is turned into -1,
		// which gives ±7.
		int rotateRand = UnityEngine.Random.Range( 0, 2 );
					
			if( rotateRand != 1 ) 
				rotateRand = -1;
				
			fRotateDirect = fRotateDirect * rotateRand;
	}
	void Update()
	{
		if( b_RingRotate )
		{
			float rotateAngle = Time.deltaTime * fRotateDirect;
			m_RatationRing.transform.Rotate( Vector3.forward, rotateAngle );
		}
	}
}
