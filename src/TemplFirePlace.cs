/*
 * Holds a reference to a light source in the inspector; Start does nothing.
 */
using UnityEngine;

public class TemplFirePlace : MonoBehaviour
{
	public Light mCurentLightSourse;
	
	void Start()
	{
		
	}
	}
