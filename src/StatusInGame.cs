using UnityEngine;

public class StatusInGame : MonoBehaviour {

   
    public float hp=100;

	// Use this for initialization
	void Start () {
        // Publishes this object's hp as the shared enemy health at start; later hp changes are not
        // copied.
        GlobalConstant.enemyHealth = hp;
    }
}
