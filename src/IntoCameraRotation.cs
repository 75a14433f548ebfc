/*
 * Turns an intro pivot around its Y axis and moves two door objects, steered each frame by the
 * shared EnvironManager state. In the plain intro state it spins slowly. In the danger state it
 * runs a five-step sequence held in iRotateFaza: swing the pivot past 180 degrees, lower the
 * closing door, swing back to 0, then raise the opening door. At the end of that sequence it moves
 * the shared state on to the show-intro state, where the opening door keeps rising to a cap.
 * ResetIntro restores the starting angles, door heights and shown objects. MainCamera calls it, as
 * well as HideIntroTempl.
 */
using UnityEngine;

public class IntoCameraRotation : MonoBehaviour
{
    /// <summary>
    /// Only the y component changes here; the whole vector is written back to the transform as
    /// Euler angles.
    /// </summary>
    Vector3 vec_PivotRot = Vector3.zero;
    float fRotateSpeed = 0.0f;
    /// <summary>
    /// iRotateDirect is kept as 1 or -1. iRotateFaza is the danger-sequence step from 0 to 4,
    /// returned to 0 by ResetIntro and at the end of step 4.
    /// </summary>
    int iRotateDirect = -1;
    int iRotateFaza = 0;

    public GameObject g_IntroTempl;
    public GameObject g_CloseDoor;
    public GameObject g_OpenDoor;
    public GameObject g_AnhKey;

    Vector3 v_CloseDoorPos;
    Vector3 v_OpenDoorPos;

    public Camera m_Camera;

    void Start()
    {
        ResetIntro();
    }

    void Update()
    {
        switch (EnvironManager.instace.en_EnvironState)
        {
            case enumEnvironState.ENVIRON_INTRO:
                // At 10 degrees per second a full turn takes 36 s. The 360 wrap is applied after
                // the write, so one frame may show a value just over 360.
                vec_PivotRot.y += 10 * Time.deltaTime;
                transform.eulerAngles = vec_PivotRot;
                if (vec_PivotRot.y > 360)
                {
                    vec_PivotRot.y -= 360;
                }
                break;

            case enumEnvironState.ENVIRON_INTRO_RESET:
                // MainCamera's Update also moves this state on to the intro state, so how many
                // frames this case runs depends on which Update runs first. MainCamera.IntroReset
                // calls ResetIntro as well.
                ResetIntro();
                break;

            case enumEnvironState.ENVIRON_SHOW_DANGER:
                switch (iRotateFaza)
                {
                    // Phase 0 picks a direction by the side of 180 the pivot is on, then hands on
                    // to phase 1.
                    case 0:
                        if (vec_PivotRot.y > 180)
                        {
                            iRotateDirect = 1;
                        }
                        else
                        {
                            iRotateDirect = -1;
                        }
                        iRotateFaza = 1;
                        // Speed equals the current angle per second.
                        fRotateSpeed = vec_PivotRot.y;

                        if (g_AnhKey != null)
                        {
                            g_AnhKey.SetActive(false);
                        }
                        break;

                    case 1:
                        // The angle only grows in this step, whatever the direction. For example,
                        // starting at 100 with a speed of 100, one 0.016 s frame gives 101.6,
                        // which is already below 180 and ends the step. A start above 180 likewise
                        // passes the other check on its first frame.
                        vec_PivotRot.y += fRotateSpeed * Time.deltaTime;
                        if (iRotateDirect == -1)
                        {
                            if (vec_PivotRot.y < 180)
                            {
                                iRotateFaza = 2;

                                SoundManager.instance.PlaySound(enumSoundType.SOUND_CLOSE_STONE_DOOR);
                                SoundManager.instance.PlaySound(enumSoundType.SOUND_SPIRIT_SCREAM);
                            }
                        }
                        else
                        {
                            if (vec_PivotRot.y > 180)
                            {
                                iRotateFaza = 2;

                                SoundManager.instance.PlaySound(enumSoundType.SOUND_CLOSE_STONE_DOOR);
                                SoundManager.instance.PlaySound(enumSoundType.SOUND_SPIRIT_SCREAM);
                            }
                        }
                        break;

                    case 2:
                        // ResetIntro puts the door at y 0, so at 1.3 units per second it reaches
                        // the -4.6 floor after about 3.5 s. The value is clamped there before step
                        // 3 starts.
                        v_CloseDoorPos.y -= 1.3f * Time.deltaTime;
                        if (v_CloseDoorPos.y < -4.6f)
                        {
                            v_CloseDoorPos.y = -4.6f;
                            iRotateFaza = 3;
                            // Step 3 turns the pivot back at 90 degrees per second; from about 181
                            // degrees, passing below 0 takes about 2 s.
                            fRotateSpeed = 90;
                            iRotateDirect = -1;
                        }


                        if (g_CloseDoor != null)
                        {
                            g_CloseDoor.transform.position = v_CloseDoorPos;
                        }
                        break;
                    case 3:
                        if (iRotateDirect == -1)
                        {
                            vec_PivotRot.y -= fRotateSpeed * Time.deltaTime;
                            if (vec_PivotRot.y < 0)
                            {
                                iRotateFaza = 4;
                                SoundManager.instance.PlaySound(enumSoundType.SOUND_TEMPL_DOOR_01);
                                SoundManager.instance.PlaySound(enumSoundType.SOUND_SPIRIT_SCREAM);
                            }
                        }
                        else
                        {
                            vec_PivotRot.y += fRotateSpeed * Time.deltaTime;
                            if (vec_PivotRot.y > 360)
                            {
                                iRotateFaza = 4;
                                SoundManager.instance.PlaySound(enumSoundType.SOUND_TEMPL_DOOR_01);
                                SoundManager.instance.PlaySound(enumSoundType.SOUND_SPIRIT_SCREAM);
                            }
                        }
                        break;
                    case 4:
                        // From y 0 at 4 units per second the door passes 2 after about 0.5 s. The
                        // shared state then changes, so the next frame continues in the show-intro
                        // case below.
                        v_OpenDoorPos.y += 4.0f * Time.deltaTime;
                        if (v_OpenDoorPos.y > 2.0f)
                        {
                            EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_SHOW_INTRO;
                            iRotateFaza = 0;
                        }

                        if (g_OpenDoor != null)
                        {
                            g_OpenDoor.transform.position = v_OpenDoorPos;
                        }
                        break;
                }
                // Written after every step, so the negative angles reached in step 3 and held in
                // step 4 are applied as they are.
                transform.eulerAngles = vec_PivotRot;

                break;

            case enumEnvironState.ENVIRON_SHOW_INTRO:
                // Continues the same 4 units-per-second rise and clamps at 12, about 2.5 s after
                // leaving the danger sequence at 2.
                v_OpenDoorPos.y += 4.0f * Time.deltaTime;
                if (v_OpenDoorPos.y > 12)
                {
                    v_OpenDoorPos.y = 12;
                }
                if (g_OpenDoor != null)
                {
                    g_OpenDoor.transform.position = v_OpenDoorPos;
                }
                break;


        }
    }

    public void ResetIntro()
    {
        if (g_IntroTempl != null)
        {
            g_IntroTempl.SetActive(true);
        }

        Debug.Log("IntoCameraRotation ResetIntro()");

        // The pivot's current angles become the start point, so the danger sequence's choice of
        // direction depends on where this reset leaves it.
        vec_PivotRot = transform.eulerAngles;
        iRotateDirect = 1;
        iRotateFaza = 0;


        if (g_CloseDoor != null)
        {
            v_CloseDoorPos = g_CloseDoor.transform.position;
        }
        // Only x and z come from the door objects; the height is always reset to 0. Without a door
        // object, the vector keeps its earlier x and z.
        v_CloseDoorPos.y = 0.0f;

        if (g_OpenDoor != null)
        {
            v_OpenDoorPos = g_OpenDoor.transform.position;
        }

        if (g_AnhKey != null)
        {
            g_AnhKey.SetActive(true);
        }

        v_OpenDoorPos.y = 0.0f;
        if (g_OpenDoor != null)
        {
            g_OpenDoor.transform.position = v_OpenDoorPos;
        }

        if (g_CloseDoor != null)
        {
            g_CloseDoor.transform.position = v_CloseDoorPos;
        }
    }

    /// <summary>
    /// MainCamera calls this when its intro-to-game camera blend reaches its end.
    /// </summary>
    public void HideIntroTempl()
    {
        if (g_IntroTempl != null)
        {
            g_IntroTempl.SetActive(false);
        }
    }

}
