/*
 * Switches the player between walking and swimming. While the player is inside a trigger tagged
 * pool, it sets the swimming animation, disables gravity and head look, and holds the height at
 * upRange; leaving the trigger restores them. Update moves the player forward by the vertical axis
 * while swimming, reading input according to GameControl's control mode. The shared isSwmming flag
 * mirrors the state for other scripts.
 */
using UnityEngine;

public class SwimmingController : MonoBehaviour
{
    public Animator animator;
    bool isSwimming;
    bool defaultFog;
    Color defaultFogColor;
    float defaultFogDensity;
    Material defaultSkybox;
    public Material noSkybox;
    public AudioSource audioSource;
    Vector3 trans;
    public bool isOnSurface;
    float translation;

    public float upRange = 18;
    public float force = 10;

    void Awake()
    {
        GlobalConstant.isSwmming = false;
        defaultFog = RenderSettings.fog;
        defaultFog = false;
    }

    public void SwimngOnVehicle()
    {
        animator.SetBool("isSwimming", true);

        var rb = GetComponent<Rigidbody>();
        GetComponent<HeadLookController>().enabled = false;
        isSwimming = true;
        GlobalConstant.isSwmming = true;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "pool")
        {

            animator.SetBool("isSwimming", true);

            var rb = GetComponent<Rigidbody>();
            GetComponent<HeadLookController>().enabled = false;
            rb.useGravity = false;
            isSwimming = true;
            GlobalConstant.isSwmming = true;


            trans = transform.position;
            trans.x = transform.position.x;
            // Runs on every physics step inside the pool, pinning y to upRange each time while
            // keeping x and z.
            if (trans.y != upRange)
            {
                trans.y = upRange;
            }
            trans.z = transform.position.z;
            transform.position = trans;


        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "pool")
        {
            isSwimming = false;

            animator.SetBool("isSwimming", false);

            GetComponent<Rigidbody>().useGravity = true;
            GlobalConstant.isSwmming = false; ;
            GetComponent<HeadLookController>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isSwimming)
        {
            if (GameControl.manager.controlMode == ControlMode.simple)
            {
                // The 0.2 factor limits the step to 0.2 units per frame at full input, so speed
                // depends on frame rate.
                translation = Input.GetAxis("Vertical") * 0.2f;
            }
            if (GameControl.manager.controlMode == ControlMode.touch)
            {
                translation = CFInput.GetAxis("Vertical") * 0.2f;
            }

            transform.Translate(0, 0, translation);

        }
    }

   
}
