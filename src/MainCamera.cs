/*
 * Moves the main camera according to the shared EnvironManager state, checked once per frame in
 * Update. In the intro and danger states it copies the pose of t_TransformFrom. In the show-intro
 * state it blends over 5 s to t_TransformTo. In the start state, once Reset has armed it, it
 * blends over 1 s from the start offset to the level offset, then switches the shared state to
 * play and locks the cursor. It also moves two reset states on to their next states. A decaying
 * shake started by DoShake runs last in Update and so overrides any pose set earlier in the same
 * frame.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    /// <summary>
    /// Shaking runs while ShakeIntensity is above 0. ShakeIntensity starts at MyShakeIntensity and
    /// drops by ShakeDecay once per frame, not per second.
    /// </summary>
    public bool Shaking;

    public float MyShakeIntensity = 0.1f;
    public float ShakeDecay = 0.01f; 

    private float ShakeIntensity = 0;

    private Vector3 OriginalPos;
    public Vector3 CameraStartPos;
    public Vector3 CameraIntroStartPos; 
    public Vector3 CameraGamePos;
    public Vector3 CameraLevelShift;

    public Camera m_Camera;

    private Quaternion OriginalRot;

    /// <summary>
    /// bInStartPos arms the start-state blend. fChangePosTime is the 0 to 1 blend parameter shared
    /// by the show-intro and start blends.
    /// </summary>
    private bool bInStartPos = false;
    private float fChangePosTime = 0;

    public Quaternion q_RotateFrom;
    public Quaternion q_RotateTo;

    public Transform t_TransformFrom;
    public Transform t_TransformTo;

    private Vector3 MyPos;
    private Quaternion MyRot;

    public GameObject m_IntroCameraRot;	

    private int iCompleteMove = 0;
    void Awake()
    {

    }

    void Start()
    {       
        // Level 0 begins with the intro camera; any other level begins at the start position,
        // ready for the start blend.
        if (GameParameter.instace.iCurentLevel == 0)
        {
            IntroReset();
        }
        else
        {
            Reset();
        }
    }

    void Update()
    {
        if (EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_INTRO)
        {
            transform.position = t_TransformFrom.position;
            transform.rotation = t_TransformFrom.rotation;
        }
      
        if (EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_INTRO_RESET)
        {
            // The intro check above has already run this frame, so following t_TransformFrom
            // resumes on the next frame.
            IntroReset();
            EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_INTRO;            
        }

        if (EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_SHOW_DANGER)
        {
            transform.position = t_TransformFrom.position;
            transform.rotation = t_TransformFrom.rotation;
        }

        if (EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_SHOW_INTRO)
        {
            // At 0.2 per second the blend takes 5 s; for example, after 2.5 s the camera is
            // halfway between the two transforms.
            fChangePosTime += 0.2f * Time.deltaTime;
            if (fChangePosTime > 1)
            {
                fChangePosTime = 1;
                bInStartPos = false;
                // At the end the position is t_TransformTo's own position, with no vGlobalShift
                // added, unlike during the blend.
                CameraGamePos = t_TransformTo.position;
                transform.rotation = t_TransformTo.rotation;
                GameParameter.instace.bReadyToPlay = true;

                m_IntroCameraRot.GetComponent<IntoCameraRotation>().HideIntroTempl();

            }
            else
            {
                Vector3 v_Shift = Vector3.Lerp(t_TransformFrom.position, t_TransformTo.position, fChangePosTime);
                CameraGamePos = GameParameter.instace.vGlobalShift + v_Shift;
                transform.rotation = Quaternion.Lerp(t_TransformFrom.rotation, t_TransformTo.rotation, fChangePosTime);
            }

            transform.position = CameraGamePos;
        }

        if (EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_START_RESET)
        {
            EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_START;
            Reset();
        }

        // Runs only after Reset set bInStartPos; clearing it at the end stops the move from
        // repeating.
        if ((EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_START) && bInStartPos && GameParameter.instace.isPlaying)
        {
            // The blend lasts 1 s. For example, at 0.5 the camera is at vGlobalShift plus the
            // midpoint of CameraStartPos and CameraLevelShift.
            fChangePosTime += 1.0f * Time.deltaTime;
            if (fChangePosTime > 1)
            {
                fChangePosTime = 1;
                bInStartPos = false;
                CameraGamePos = GameParameter.instace.vGlobalShift + CameraLevelShift;
                // Finishing the move hands control to play: a new ball is set on the bat, both
                // ready flags are set, the shared state becomes play and the cursor is locked and
                // hidden.
                EnvironManager.instace.m_BatManager.SetNewGlueBall();
                GameParameter.instace.bReadyToPlay = true;
                GameParameter.instace.isPlaying = true;
                EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_PLAY;

                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

            }
            else
            {
                Vector3 v_Shift = Vector3.Lerp(CameraStartPos, CameraLevelShift, fChangePosTime);
                CameraGamePos = GameParameter.instace.vGlobalShift + v_Shift;
            }

            transform.position = CameraGamePos;
        }

        if (EnvironManager.instace.en_EnvironState == enumEnvironState.ENVIRON_MOVE)
        {
            // While the move state lasts, the camera follows vGlobalShift every frame, keeping the
            // level offset.
            CameraGamePos = GameParameter.instace.vGlobalShift + CameraLevelShift;
            transform.position = CameraGamePos;
            iCompleteMove = 1;
        }


        if (iCompleteMove == 1)
        {
            CameraGamePos = GameParameter.instace.vGlobalShift + CameraLevelShift;
            transform.position = CameraGamePos;
            iCompleteMove = 0;
        }


        if (Shaking == true)
        {
            if (ShakeIntensity > 0.0f)
            {
                // Jitter is measured from the pose captured by DoShake: the position moves within
                // a sphere of radius ShakeIntensity, and each quaternion component moves by up to
                // a fifth of it.
                transform.position = OriginalPos + Random.insideUnitSphere * ShakeIntensity;
                transform.rotation = new Quaternion(OriginalRot.x + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                                                    OriginalRot.y + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                                                    OriginalRot.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                                                    OriginalRot.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);

                // With the defaults of 0.1 and 0.01, the shake lasts about ten frames, whatever
                // the frame rate.
                ShakeIntensity -= ShakeDecay;
            }
            else
            {
                // Restores the pose captured when the shake began, which undoes the last jitter.
                transform.position = MyPos;
                transform.rotation = MyRot;
                Shaking = false;
            }
        }

    }

    /// <summary>
    /// Captures the current pose both as the centre of the jitter and as the pose to return to
    /// afterwards.
    /// </summary>
    public void DoShake()
    {
        OriginalPos = transform.position;
        OriginalRot = transform.rotation;

        ShakeIntensity = MyShakeIntensity;
        MyPos = transform.position;
        MyRot = transform.rotation;
        Shaking = true;
    }

    /// <summary>
    /// Places the camera at the shifted start position, facing as t_TransformTo does, and arms the
    /// start-state blend from 0. It also clears bReadyToPlay until that blend finishes.
    /// </summary>
    public void Reset()
    {
        CameraGamePos = GameParameter.instace.vGlobalShift + CameraStartPos;

        transform.position = CameraGamePos;

        transform.rotation = t_TransformTo.rotation;

        Shaking = false;
        MyPos = transform.position;
        MyRot = transform.rotation;
        bInStartPos = true;
        fChangePosTime = 0;
        GameParameter.instace.bReadyToPlay = false;
    }

    /// <summary>
    /// Also resets the intro pivot and doors through IntoCameraRotation, then puts the camera at
    /// t_TransformFrom and clears the blend time and the ready flag.
    /// </summary>
    public void IntroReset()
    {
        Debug.Log("IntroReset()");

        if (m_IntroCameraRot != null)
        {
            m_IntroCameraRot.GetComponent<IntoCameraRotation>().ResetIntro();
        }
        CameraGamePos = Vector3.zero;

        transform.position = t_TransformFrom.position;
        transform.rotation = t_TransformFrom.rotation;

        Shaking = false;
        MyPos = transform.position;
        MyRot = transform.rotation;

        fChangePosTime = 0;
        GameParameter.instace.bReadyToPlay = false;
    }




}
