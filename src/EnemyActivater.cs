/*
 * Wakes a group of AI enemies when the player arrives, whether on foot, in a player-driven vehicle
 * or in the player helicopter. On entry the trigger switches itself off, hides the player's
 * guidance arrow, marks each listed enemy active and shows that enemy's own arrow. Nothing happens
 * while nearObjController is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyActivater : MonoBehaviour
{
    ArrowManager player;
    public List<AICharacterControl> nearObjController = new List<AICharacterControl>();
    public float raduis = 3;
    SphereCollider collider;
    CapsuleCollider capsuleCollider;
    // Use this for initialization
    void Start()
    {
        collider = GetComponent<SphereCollider>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (nearObjController.Count > 0)
        {
            if (other.gameObject.tag == "Vehicle")
            {
                print("Vehicle........Tag=" + other.gameObject.tag);
                var playerVehicle = other.GetComponent<AIVehicle>();
                if (playerVehicle != null)
                {
                    if (playerVehicle.vehicleStatus == VehicleStatus.Player)
                    {
                        // Disabling the sphere collider keeps this trigger from firing again for
                        // later entries.
                        collider.enabled = false;
                        for (int i = 0; i <= nearObjController.Count - 1; i++)
                        {
                            // In this case the ArrowManager comes from a scene search rather than
                            // from the entering collider, and the search runs once per listed
                            // enemy.
                            player = FindObjectOfType<ArrowManager>();
                            player.arrow.SetActive(false);
                            nearObjController[i].activeEnemy = true;
                            // Each listed enemy needs a KillStatusUpdate component whose arrow
                            // object can be shown.
                            nearObjController[i].GetComponent<KillStatusUpdate>().arrowObj.SetActive(true);
                        }
                    }
                }

            }
            if (other.gameObject.tag == "Player")
            {
                print("Player........Tag=" + other.gameObject.tag);
                collider.enabled = false;
                // In the on-foot case the ArrowManager must be on the entering collider's own
                // GameObject.
                other.GetComponent<ArrowManager>().arrow.SetActive(false);
                for (int i = 0; i <= nearObjController.Count - 1; i++)
                {
                    nearObjController[i].activeEnemy = true;
                    nearObjController[i].GetComponent<KillStatusUpdate>().arrowObj.SetActive(true);
                }
            }
            // The tags are checked independently, but a collider carries a single tag, so at most
            // one branch runs per entry.
            if (other.gameObject.tag == "PlayerHeli")
            {
                print("playerHeli........Tag=" + other.gameObject.tag);
                collider.enabled = false;
                FindObjectOfType<ArrowManager>().arrow.SetActive(false);
                for (int i = 0; i <= nearObjController.Count - 1; i++)
                {
                    nearObjController[i].activeEnemy = true;
                    nearObjController[i].GetComponent<KillStatusUpdate>().arrowObj.SetActive(true);
                }
            }
        }
    }
}
