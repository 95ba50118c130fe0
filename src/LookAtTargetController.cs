/*
 * Turns this object to face Target in LateUpdate, after movement has been applied, either
 * instantly or easing by Time.deltaTime * damping each frame.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
	public Transform Target;

	public bool smooth = true;

	public float damping = 6f;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		if (Target == null)
		{
			return;
		}
		if (smooth)
		{
			Quaternion to = Quaternion.LookRotation(Target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, to, Time.deltaTime * damping);
		}
		else
		{
			transform.LookAt(Target);
		}
	}
}
