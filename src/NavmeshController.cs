/*
 * Moves an agent on the navmesh. At start it wanders to a random reachable point within 10 units.
 * A hit from a collider tagged fightingOrgan, while GlobalConstant.isAttack is set, sends it to
 * the hitter's root position and switches the animator from running to attacking.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class NavmeshController : MonoBehaviour {

    NavMeshAgent agent;

    Animator h_animator;

    Transform player;

    bool isAttack;

	// Use this for initialization
	void Start () {
        h_animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        // Only a nearly stopped agent, with desired velocity under 0.1 units per second, gets a
        // wander target.
        if (agent.desiredVelocity.magnitude < 0.1f)
        {
            agent.SetDestination(RandomNavmeshLocation(10.0f));
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (agent.enabled)
        {
             
            if (agent.pathPending)
            {
                // Path is still being calculated. Do nothing.
                return;
            }
            Vector3 pos = RandomNavmeshLocation(20.0f);
            
        }
       
        
        
        
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "fightingOrgan" && GlobalConstant.isAttack )
        {
            print("KickHit");
            // Chases the one whose fighting organ hit it.
            player = other.transform.root;
            // The destination is wherever the root stands at the moment of the hit.
            agent.SetDestination(player.transform.position);
            isAttack = true;
            AttackAnimControl(isAttack);
        }
    }

    void AttackAnimControl(bool h_attack)
    {
        h_animator.SetBool("isAttack", h_attack);
        h_animator.SetBool("isRun", !h_attack);
    }


    public Vector3 RandomNavmeshLocation(float radius)
    {
        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * radius;

        randomDirection += transform.position;

        NavMeshHit hit;

        Vector3 finalPosition = Vector3.zero;

        // Area mask 1 samples only the first navmesh area. With no navmesh within the radius, the
        // result stays Vector3.zero, the world origin.
        if (NavMesh.SamplePosition(randomDirection, out hit, radius, 1))
        {
            finalPosition = hit.position;
        }



        return finalPosition;
    }
}
