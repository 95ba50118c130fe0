/*
 * Logs and invokes the CheckpointActivated callback each time something enters this object's
 * trigger collider.
 */
using System;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	public Action CheckpointActivated;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter()
	{
		Debug.Log("Activate");
		if (CheckpointActivated != null)
		{
			CheckpointActivated();
		}
	}
}
