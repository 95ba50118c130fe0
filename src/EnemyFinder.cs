/*
 * Each frame, gathers the colliders within radius of detectionPoint, keeps those matching
 * findObjectType, and picks the nearest one as SelectedTarget. Start seeds Enemies with objects
 * tagged "Enemy", but Update rebuilds the list every frame. The static ObjDestroy flag is shared
 * by all instances, so only the first instance to run Update after it is set consumes it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyFinder : MonoBehaviour
{
	public enum FindObjType
	{
		Vehicle,
		StaticEnemy,
		Human,
		FlyObject
	}

	public List<Transform> Enemies;

	public Transform SelectedTarget;

	public static bool ObjDestroy = false;

	public FindObjType findObjectType;

	public float radius;

	public Collider[] cols;

	public List<Collider> colListF;

	public Transform detectionPoint;

	private void Start()
	{
		SelectedTarget = null;
		Enemies = new List<Transform>();
		AddEnemiesToList();
	}

	public void AddEnemiesToList()
	{
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			AddTarget(enemy.transform);
		}
	}

	public void AddTarget(Transform enemy)
	{
		Enemies.Add(enemy);
	}

	public void DistanceToTarget()
	{
		// Sorts by ascending distance from this object rather than from detectionPoint, so
		// Enemies[0] is the closest.
		Enemies.Sort((t1, t2) => Vector3.Distance(t1.position, transform.position).CompareTo(Vector3.Distance(t2.position, transform.position)));
	}

	public void TargetedEnemy()
	{
		// Drops entries whose objects were destroyed, because Unity's overloaded null check treats
		// those as null.
		Enemies = Enemies.Where(d => d != null).ToList();
		DistanceToTarget();
		if (Enemies.Count > 0)
		{
			SelectedTarget = Enemies[0];
			print(Enemies[0].name);
		}
		else
		{
			SelectedTarget = null;
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(detectionPoint.transform.position, radius);
	}

	private void Update()
	{
		if (ObjDestroy)
		{
			ObjDestroy = false;
			if (Enemies.Count > 0) Enemies.RemoveAt(0);
		}
		// OverlapSphere finds only 3D colliders, and each frame's result replaces both cols and
		// colListF.
		cols = Physics.OverlapSphere(detectionPoint.transform.position, radius);
		colListF = cols.ToList();
		if (findObjectType == FindObjType.Human)
		{
			Enemies = colListF.Where(d => d.GetComponent<AICharacterControl>() != null && d.GetComponent<AICharacterControl>().gameObject.tag == "Human").Select(d => d.transform).ToList();
			TargetedEnemy();
		}
		if (findObjectType == FindObjType.Vehicle)
		{
			Enemies = colListF.Where(d => d.GetComponent<VehicleControl>() != null).Select(d => d.transform).ToList();
			TargetedEnemy();
		}
		if (findObjectType == FindObjType.FlyObject)
		{
			Enemies = colListF.Where(d => d.GetComponent<BulletHitterController>() != null).Select(d => d.transform).ToList();
			TargetedEnemy();
		}
		if (findObjectType == FindObjType.StaticEnemy)
		{
			// Static enemies are matched by tag alone, while the other types are matched by an
			// attached component.
			Enemies = colListF.Where(d => d.gameObject.tag == "staticEnemy").Select(d => d.transform).ToList();
			TargetedEnemy();
		}
	}
}
