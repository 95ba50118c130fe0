/*
 * Pushes each Rigidbody found within radius of this object's spawn point once, in Start, then
 * destroys the object after 3 s.
 */
using UnityEngine;
public class ExplosionForce : MonoBehaviour {
    public float radius=5;
	public float power =10;
	
	// Use this for initialization
	void Start () {
        Vector3 explosionPos = transform.position;
       
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
        }
        Destroy(gameObject,3f);
	}

}
