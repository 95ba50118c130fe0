using UnityEngine;

/// <summary>
/// Turns this object to face the target every frame.
/// </summary>
public class LookAtHead : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.LookAt(target);
    }
}
