using UnityEngine;

/// <summary>
/// Eases the camera toward the target's position and rotation each frame.
/// </summary>
public class MainMenuCamera : MonoBehaviour
{

    public float speed = 1f;
    public Transform target;
    Quaternion targetlook;
    public float distance;
    Vector3 destination;
    Vector3 projection;

    public bool IsFirstSceneCam;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Lerping by deltaTime*speed closes a fixed share of the gap per frame, so motion slows
        // near the target and never lands on it exactly.
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * speed);
    }
}
