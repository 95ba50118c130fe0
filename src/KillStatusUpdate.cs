using UnityEngine;

/// <summary>
/// On an enemy: counts one kill when its hp falls to 0 or below, and hides its arrow.
/// </summary>
public class KillStatusUpdate : MonoBehaviour
{
    public GameObject arrowObj;
    StatusInGame status;
    bool isCounted;

    void Start()
    {
        status = GetComponent<StatusInGame>();
    }

    void Update()
    {
        // Counted once, however long the enemy stays at zero.
        if (!isCounted && status.hp <= 0)
        {
            isCounted = true;
            GlobalConstant.totalKill++;
            arrowObj.SetActive(false);
        }
    }
}
