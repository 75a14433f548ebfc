using UnityEngine;

public class FirePlace_01 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
