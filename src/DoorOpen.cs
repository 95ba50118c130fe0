/*
 * Plays the door_cell_open animation each time a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    public Animation anim;
    bool isRun;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            anim.Play("door_cell_open");
        }
    }
}
