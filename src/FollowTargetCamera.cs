/*
 * Chase camera that trails behind the target's yaw at a set height and distance, easing yaw and
 * height toward the target each physics step. A raycast from the point above the target pulls the
 * camera closer when geometry in lineOfSightMask blocks the view. While the game is running,
 * motion blur follows the shared heli-boost flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class FollowTargetCamera : MonoBehaviour
{
	public Transform target;

	public List<Transform> cameraSwitchView;

	[HideInInspector]
	public int Switch;

	private float yVelocity;

	private float xVelocity;

	[SerializeField]
	private float rotationDamping;

	[SerializeField]
	private float heightDamping;

	private float temDistance;

	public MotionBlur cameraMotionBlur;

	public float PositionFolowForce = 5f;

	public float RotationFolowForce = 5f;

	public float smooth = 0.3f;

	public float distance = 5f;

	public float height = 1f;

	public float Angle = 20f;

	public LayerMask lineOfSightMask = 0;

	private void Start()
	{
		temDistance = distance;
	}

	public void OnEnable()
	{
		// Clears the shared power-shifting flag on enable, so blur starts off.
		if (GlobalConstant.isPowerShifting)
		{
			GlobalConstant.isPowerShifting = false;
			cameraMotionBlur.enabled = false;
		}
	}

	private void FixedUpdate()
	{
		if (GlobalConstant.isGameOver)
		{
			return;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// Moves rotationDamping * Time.deltaTime of the way each step; with a damping of 3 and a
		// 0.02 s step, that is 6% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		Vector3 direction = currentRotation * -Vector3.forward;
		float lineOfSightDistance = AdjustLineOfSight(target.position + new Vector3(0f, height, 0f), direction);
		transform.position = target.position + new Vector3(0f, height, 0f) + direction * lineOfSightDistance;
		// Replaces the height with the damped value, so only x and z come from the raycast
		// placement.
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		transform.LookAt(target);
		if (GlobalConstant.isHeliBoostOn)
		{
			cameraMotionBlur.enabled = true;
		}
		else
		{
			cameraMotionBlur.enabled = false;
		}
	}

	private float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
		if (Physics.Raycast(target, direction, out var hitInfo, distance, lineOfSightMask.value))
		{
			return hitInfo.distance;
		}
		return distance;
	}
}
