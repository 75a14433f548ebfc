/*
 * Sets the application's target frame rate from the inspector value at start.
 */
using UnityEngine;
public class SetFPS : MonoBehaviour 
{
	public int fpsTarget;
	
	void Start()
	{
		Application.targetFrameRate  = fpsTarget;
	}
}
