/*
 * While this script is enabled and flying control is on, hitting a scene-tagged object sets this
 * object's StatusInGame hp to -1.
 */
using UnityEngine;

public class ExplosionOnFlyCollision : MonoBehaviour
{
    public GameObject explosionObject;
    public StatusInGame status;
    bool isWorking;

    void Start()
    {
        status = GetComponent<StatusInGame>();
    }

    void OnEnable()
    {
        isWorking = true;
        print("IsActive.............");
    }
    void OnCollisionEnter(Collision collision)
    {
        // Unity still sends collision callbacks to disabled scripts, so this flag carries the
        // enabled state.
        if (!isWorking)
            return;
        if (collision.gameObject.tag == "scene")
        {
            if (GameControl.FlyinControlOn)
                status.hp = -1;
        }
    }
    void OnDisable()
    {
        print("IsDeactive.............");
        isWorking = false;
    }
}
