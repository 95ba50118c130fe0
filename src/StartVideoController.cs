using UnityEngine;
using UnityEngine.SceneManagement;

public class StartVideoController : MonoBehaviour {


	// Use this for initialization
	void OnEnable () {

        // Detaches from the parent so the object is kept when the parent moves or is disabled.
        transform.parent = null;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
