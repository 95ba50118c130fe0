using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// People and enemies: activeEnemy marks an enemy of the current mission; RunOnFire sends the
/// character running away from where it stands.
/// </summary>
public class AICharacterControl : MonoBehaviour
{
    public bool activeEnemy;

    public void RunOnFire()
    {
        GetComponent<Animator>().SetBool("isRun", true);
        // Runs 20 units on along the way it faces.
        GetComponent<NavMeshAgent>().SetDestination(transform.position + transform.forward * 20);
    }
}
