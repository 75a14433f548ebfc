/*
 * Spins the object about its local Z axis, at a speed and direction set once in Start from
 * en_MillRotation. In the variable mode, Update keeps sliding the speed between +fRotationSpeed
 * and -fRotationSpeed.
 */
using UnityEngine;

public class MilCollider : MonoBehaviour
{
    public enum_MillRotation en_MillRotation;
    public float fRotationSpeed = 10.0f;

    public Vector3 v_RotationSpeed = Vector3.zero;

    public int iRotDirect = 1;

	void Start ()
	{
        // The random and variable modes pick a sign with equal chance; the left mode negates the
        // speed; any other value keeps the positive speed.
        switch (en_MillRotation)
        {
            case enum_MillRotation.MILL_RANDOM:
                int iRand = Random.Range(0, 2);
                if (iRand == 0)
                {
                    iRotDirect = -1;
                }
                break;
            case enum_MillRotation.MILL_LEFT:
                fRotationSpeed *= -1;
                break;
            case enum_MillRotation.MILL_VARIABLY:
                int iRand2 = Random.Range(0, 2);
                if (iRand2 == 0)
                {
                    iRotDirect = -1;
                }
                break;
        }
        
        v_RotationSpeed.z = fRotationSpeed * iRotDirect;
	}
	
	void Update ()
	{
        if (en_MillRotation == enum_MillRotation.MILL_VARIABLY)
        {
            // At 5 degrees per second of change, the default 10 swings from +10 to -10 in 4 s, so
            // one full back-and-forth takes 8 s.
            if (iRotDirect == 1)
            {
                v_RotationSpeed.z -= 5.0f * Time.deltaTime;
                if (v_RotationSpeed.z < -fRotationSpeed)
                {
                    iRotDirect = -1;
                }
            }
            else
            {
                v_RotationSpeed.z += 5.0f * Time.deltaTime;
                if (v_RotationSpeed.z > fRotationSpeed)
                {
                    iRotDirect = 1;
                }
            }
        }

		gameObject.transform.Rotate(v_RotationSpeed*Time.deltaTime);
	}
}
