using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// People and enemies: activeEnemy marks an enemy of the current mission; RunOnFire sends the
/// character running away from where it stands.
/// </summary>
public class AICharacterControl : MonoBehaviour
{
    public bool activeEnemy;
    public float runDistance = 20;

    public void RunOnFire()
    {
        GetComponent<Animator>().SetBool("isRun", true);
        GetComponent<NavMeshAgent>().SetDestination(transform.position + transform.forward * runDistance);
    }
}
