/*
 * Drifts a cloud leftward, and once it passes x of -15, asks the Env object for a replacement
 * cloud and then destroys itself.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour
{
	private float velocityValue;

	private void Start()
	{
		velocityValue = Random.Range(-3f, 0f);
	}

	private void FixedUpdate()
	{
		GetComponent<Rigidbody2D>().velocity = new Vector3(velocityValue, 0f, 0f);
		if (transform.localPosition.x <= -15f)
		{
			GameObject.Find("Env").GetComponent<EnvironmentScript>().CreateClouds();
			Destroy(gameObject);
		}
	}
}
