using UnityEngine;
/// <summary>
/// Destroys its GameObject time seconds after it starts.
/// </summary>
public class DestroyObject : MonoBehaviour {
	public float time=5;
	// Use this for initialization
	void Start () {
		Destroy (gameObject, time);
	}

}
