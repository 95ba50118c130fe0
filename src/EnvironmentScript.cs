/*
 * Spawns six clouds at start, then one more on each later CreateClouds call, always at x 15 and a
 * random height.
 */
using UnityEngine;

public class EnvironmentScript : MonoBehaviour
{
	public GameObject[] clouds;

	private void Start()
	{
		int cloudCount = 0;
		while (cloudCount < 6)
		{
			CreateClouds();
			cloudCount++;
		}
	}

	public void CreateClouds()
	{
		// Indices run from 0 to 5, so clouds needs at least six prefabs.
		int index = Random.Range(0, 6);
		Vector3 position = new Vector3(15f, Random.Range(2f, 4f), 0f);
		Instantiate(clouds[index], position, Quaternion.identity);
	}
}
