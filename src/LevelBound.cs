/*
 * When a ball hits this bound, it spawns a wall-hit effect at the ball and plays one of three
 * stone-wall sounds.
 */
using UnityEngine;

public class LevelBound : MonoBehaviour
{
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Ball")
		{
			EffectManager.instace.InitEffect(EnumEffectType.BALL_TO_LEVEL_BOUND, collision.gameObject.transform.position);

            enumSoundType en_Sound = enumSoundType.SOUND_STONE_WALL_01;
            // The int Random.Range excludes its upper bound, so the offset is 0, 1 or 2 enum steps
            // from the first wall sound.
            en_Sound += Random.Range(0, 3);
            SoundManager.instance.PlaySound(en_Sound);
		}	
	}
}
