using UnityEngine;

/// <summary>
/// On the player: keeps the guide arrow turned toward the current target.
/// </summary>
public class ArrowManager : MonoBehaviour
{
    public Transform target;
    public GameObject arrow;

    void LateUpdate()
    {
        if (target != null && arrow != null)
        {
            arrow.transform.LookAt(target);
        }
    }
}
