/*
 * Drives the player's punch and kick attacks. On each frame, Update reads either keyboard keys or
 * on-screen buttons depending on the control mode. It turns the character toward the camera's
 * heading, sets an Animator bool, and schedules sounds and a stop method with Invoke. isPress
 * blocks new attacks until that stop method clears it, and GlobalConstant.isAttack stays true for
 * the same span.
 */
using UnityEngine;
[RequireComponent(typeof(Animator))]

public class FightController : MonoBehaviour
{
    private Animator animator;
    public AudioClip[] punchSound;
    public AudioClip[] kickSound;
    AudioSource source;
    Camera TPSCamera;

    bool isPress;
    /// <summary>
    /// Holds the kick index drawn from kickAnimStateSequence, where 0 selects isKick and 1 selects
    /// isKick2.
    /// </summary>
    int animstate;
    int runStateHash = Animator.StringToHash("Base Layer.Run");
    int[] kickAnimStateSequence = { 0, 1 };

    void Start()
    {
        animator = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        TPSCamera = Camera.main;
		GlobalConstant.isWalkOnWater = false;
    }

    void Update()
    {
        if (GameControl.manager.controlMode == ControlMode.simple)
        {
            if (Input.GetKey(KeyCode.X) && isPress == false)
            {
                Quaternion toRot = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10, 0);
                // Slerp clamps its t to 1. Below 100 fps (a deltaTime of 0.01 s or more) the turn
                // completes in this one frame, while at 120 fps t is about 0.83.
                transform.rotation = Quaternion.Slerp(transform.rotation, toRot, Time.deltaTime * 100); isPress = true;
                // isPress is already set here, so if Z is held in the same frame the kick branch
                // below does not start.
                animator.SetBool("isPunch", true);
                // The punch plays sounds at 0.6 s and 1.2 s, then PunchStop at 1.4 s reopens
                // input. Invoke calls these methods by name, so renaming any of them breaks the
                // schedule.
                Invoke("PunchSoundPlay1", 0.6f);
                Invoke("PunchSoundPlay2", 1.2f);
                Invoke("PunchStop", 1.4f);
                GlobalConstant.isAttack = true;

            }
            // Keyboard keys are checked every frame as long as they are held, but isPress
            // limits this to one attack.
            if (Input.GetKey(KeyCode.Z) && isPress == false)
            {
                Quaternion toRot = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10, 0);
                transform.rotation = Quaternion.Slerp(transform.rotation, toRot, Time.deltaTime * 100);

                // Random.Range with int arguments excludes the upper bound, so this picks index 0
                // or 1 with equal chance.
                animstate = kickAnimStateSequence[Random.Range(0, kickAnimStateSequence.Length)];
                if (animstate == 0)
                {
                    isPress = true;
                    animator.SetBool("isKick", true);
                    Invoke("kickSoundPlay", 0.6f);
                    Invoke("KickStop", 0.9f);
                    // Kick 0 plays a sound now and again at 0.6 s.
                    kickSoundPlay();
                    GlobalConstant.isAttack = true;
                }
                else if (animstate == 1)
                {
                    isPress = true;
                    animator.SetBool("isKick2", true);
                    Invoke("kickSoundPlay", 0.6f);
                    Invoke("KickStop2", 0.9f);
                    GlobalConstant.isAttack = true;
                }

            }
        }
        else
        {
            // Button presses are read in the frame they happen.
            if (CFInput.GetButtonDown("punch") && isPress == false)
            {
                Quaternion toRot = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10, 0);
                transform.rotation = Quaternion.Slerp(transform.rotation, toRot, Time.deltaTime * 100); isPress = true;
                animator.SetBool("isPunch", true);
                Invoke("PunchSoundPlay1", 0.6f);
                Invoke("PunchSoundPlay2", 1.2f);
                Invoke("PunchStop", 1.4f);
                GlobalConstant.isAttack = true;

            }
            if (CFInput.GetButtonDown("kick") && isPress == false)
            {
                animstate = kickAnimStateSequence[Random.Range(0, kickAnimStateSequence.Length)];
                Quaternion toRot = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10, 0);
                transform.rotation = Quaternion.Slerp(transform.rotation, toRot, Time.deltaTime * 100);
                if (animstate == 0)
                {
                    isPress = true;
                    animator.SetBool("isKick", true);
                    // Button-mode kicks play their sound at 0.5 s rather than 0.6 s and have no
                    // immediate extra sound. Both kinds end at 0.9 s.
                    Invoke("kickSoundPlay", 0.5f);
                    Invoke("KickStop", 0.9f);
                    GlobalConstant.isAttack = true;
                }
                else if (animstate == 1)
                {
                    isPress = true;
                    animator.SetBool("isKick2", true);
                    Invoke("kickSoundPlay", 0.5f);
                    Invoke("KickStop2", 0.9f);
                    GlobalConstant.isAttack = true;
                }

            }
        }
            
    }

    /// <summary>
    /// Each stop method resets only its own Animator bool, along with the shared isPress and
    /// isAttack flags.
    /// </summary>
    void PunchStop()
    {
        animator.SetBool("isPunch", false);
        isPress = false;
        GlobalConstant.isAttack = false;
    }

    void PunchStop2()

    {
        animator.SetBool("isPunch2", false);
        isPress = false;
        GlobalConstant.isAttack = false;
    }

    void KickStop()
    {
        animator.SetBool("isKick", false);
        isPress = false;
        GlobalConstant.isAttack = false;
    }
    void KickStop2()
    {
        animator.SetBool("isKick2", false);
        isPress = false;
        GlobalConstant.isAttack = false;
    }

    void kickSoundPlay()
    {
        // Random.Range(0, Length) can pick any clip in the array. An empty array makes the index
        // lookup throw.
        source.PlayOneShot(kickSound[Random.Range(0, kickSound.Length)]);
    }
    void PunchSoundPlay1()
    {
        source.PlayOneShot(punchSound[Random.Range(0, punchSound.Length)],1f);
    }
    void PunchSoundPlay2()
    {
        source.PlayOneShot(punchSound[Random.Range(0, punchSound.Length)], 1f);
    }
}
