/*
 * Controls a temple door and shares one setting with the game. Start records where the door is and
 * copies bUseBigBall into GameParameter. OpenDoor switches to the opening state, and Update then
 * lowers the door at one unit per second. When the door drops below y = -1, Update clamps it
 * there, returns to idle and sets bDoorOpen.
 */
using UnityEngine;

public class TemplManager : MonoBehaviour
{
//TEMPL DOOR	
	public GameObject m_TemplDoor;
	public GameObject m_TemplArch;
	public bool bDoorOpen;
	private enumTemplState en_TemplState;
	
	private Vector3 vDoorPos;
	public bool bUseBigBall = true;
	// Use this for initialization
	void Start () 
	{	
		en_TemplState = enumTemplState.TEMPL_IDLE;
		Setup();
		if( m_TemplDoor != null )
			vDoorPos = m_TemplDoor.transform.position;
			
		GameParameter.instace.bUseBigBall = bUseBigBall;
	}
	
	void Update () 
	{
		if( en_TemplState == enumTemplState.TEMPL_OPEN_DOOR )
		{
			// Only the y value of the stored start position changes, so x and z stay where the
			// door began.
			vDoorPos.y = vDoorPos.y - 1.0f*Time.deltaTime;
			
			if( vDoorPos.y < -1.0f )
			{
				vDoorPos.y = -1.0f;
				en_TemplState = enumTemplState.TEMPL_IDLE;
				
				bDoorOpen = true;
			}
			m_TemplDoor.transform.position = vDoorPos;
		}
	}
	void Setup()
	{
		Randomize();
	}
	
	void Randomize()
	{
			
	}
	
//TEMPL DOOR
	public void OpenDoor()
	{
		// Without a door the state is left alone, but the door sound still plays.
		if( m_TemplDoor != null )
		en_TemplState = enumTemplState.TEMPL_OPEN_DOOR;	
		
		SoundManager.instance.PlaySound( enumSoundType.SOUND_TEMPL_DOOR_01 ); //Sound	
	}
//ENEMY COUNT
	public void EnemyCount()
	{
		
	}
}
