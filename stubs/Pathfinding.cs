// Stand-in for the A* pathfinding package (AIPath, Seeker, Path), not the package itself. This world
// has no obstacles: a path runs straight from start to end, with a point about every unit, as a
// grid of one-unit nodes would give it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

namespace Pathfinding
{
	public class Path {
		public List<Vector3> vectorPath = new List<Vector3>();
	}
}

public class Seeker : MonoBehaviour {
	public Path StartPath(Vector3 start, Vector3 end) {
		var p = new Path();
		int n = Math.Max(1, (int)Math.Ceiling(Vector3.Distance(start, end)));
		for (int i = 0; i <= n; i++) p.vectorPath.Add(Vector3.Lerp(start, end, (float)i / n));
		return p;
	}
}

public class NavmeshController : MonoBehaviour {
	public void SimpleMove(Vector3 currentPosition, Vector3 velocity) {
		transform.position = currentPosition + velocity * Time.deltaTime;
	}
}

/// <summary>Paths to target every half second and steers along the path at its speed.</summary>
public class AIPath : MonoBehaviour {
	public Transform target;
	public float speed = 3, turningSpeed = 5, endReachedDistance = 0.5f, repathRate = 0.5f;
	public bool canMove = true;
	protected Transform tr;
	protected Seeker seeker;
	protected CharacterController controller;
	protected NavmeshController navController;
	protected Path path;
	protected Vector3 targetDirection;
	int waypoint;

	protected virtual void Start() {
		tr = transform;
		seeker = GetComponent<Seeker>();
		controller = GetComponent<CharacterController>();
		navController = GetComponent<NavmeshController>();
		StartCoroutine(RepeatPath());
	}

	IEnumerator RepeatPath() {
		while (true) {
			if (target != null) {
				path = seeker.StartPath(GetFeetPosition(), target.position);
				waypoint = 0;
			}
			yield return new WaitForSeconds(repathRate);
		}
	}

	public virtual Vector3 GetFeetPosition() { return tr.position; }

	public virtual void OnTargetReached() { }

	protected Vector3 CalculateVelocity(Vector3 currentPosition) {
		if (path == null || path.vectorPath.Count == 0) return Vector3.zero;
		var points = path.vectorPath;
		while (waypoint < points.Count - 1 && Flat(points[waypoint] - currentPosition).magnitude < endReachedDistance) waypoint++;
		var dir = Flat(points[waypoint] - currentPosition);
		targetDirection = dir;
		if (waypoint == points.Count - 1 && dir.magnitude < endReachedDistance) {
			OnTargetReached();
			return Vector3.zero;
		}
		return dir.normalized * speed;
	}

	protected void RotateTowards(Vector3 dir) {
		var to = Quaternion.LookRotation(Flat(dir));
		tr.rotation = Quaternion.Slerp(tr.rotation, to, turningSpeed * Time.deltaTime);
		tr.eulerAngles = new Vector3(0, tr.eulerAngles.y, 0);
	}

	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }
}
