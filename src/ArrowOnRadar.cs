/*
 * Rotates a radar arrow sprite toward the path that the inherited path-following code computes,
 * aiming at a waypoint a little ahead of this object.
 */
using UnityEngine;

[RequireComponent(typeof(Seeker))]
public class ArrowOnRadar : AIPath {

	
	private float beginTime;
	
	protected Vector3 lastTarget;
	public float sleepVelocity = 0.4f;
	
	public tk2dSprite arrow;
	
	public void Start()
	{
		
		// Sets the target to the object named B before the base Start runs.
		target = GameObject.Find("B").transform;
		base.Start();
	}
	
	private Vector3 previousDir;
	protected void FixedUpdate()
	{
		int i;
		// Uses waypoint index 3 when the path has four or more points, otherwise index 0.
		if (path!=null && path.vectorPath.Count>=4 )
			i = 3;
		else 
			i = 0;
		if (path != null && path.vectorPath.Count!=0)
		{
			Vector2 vecDir = new Vector2(path.vectorPath[i].x - this.transform.position.x, path.vectorPath[i].z - this.transform.position.z).normalized;
			// Converts the ground-plane (x, z) direction to degrees, then subtracts this object's
			// own yaw so the arrow turns on the flat sprite's z axis.
			float ang = Mathf.Atan2(vecDir.x, vecDir.y) * 180/ Mathf.PI + 90-6+(90f-(this.transform.rotation.eulerAngles.y-3f));
			arrow.transform.localRotation = Quaternion.Euler(0f, 0f, -ang);
		}	
	}
	
}
