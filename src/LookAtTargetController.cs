using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
	public Transform Target;

	public bool smooth = true;

	public float damping = 6f;

	private void Start()
	{
	}

	/// <summary>
	/// LateUpdate runs after the target has moved this frame.
	/// </summary>
	private void LateUpdate()
	{
		if (!(Target != null))
		{
			return;
		}
		if (smooth)
		{
			Quaternion to = Quaternion.LookRotation(Target.position - base.transform.position);
			// Damping 6 at 60 fps turns 10% of the remaining angle per frame. Time.deltaTime *
			// damping ≥ 1 snaps fully.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, to, Time.deltaTime * damping);
		}
		else
		{
			base.transform.LookAt(Target);
		}
	}
}
