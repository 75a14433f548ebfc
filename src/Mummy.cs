/*
 * An empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class Mummy : MonoBehaviour
{
    void Start()
    {
	
    }

    void Update()
    {
	
    }
}
