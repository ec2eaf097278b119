/*
 * Repeatedly asks the Seeker for a path to finish. Once the current path has waypoints, is not the
 * list taken last time, and repeatRate seconds have passed, it logs the flat direction to the
 * first waypoint and requests a new path. Touching a trigger named B calls Won on a child
 * TimeScript.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class fdfdLevelFromAtoB : MonoBehaviour {
	
	
	public GameObject finish;
	Path path;
	
	public float repeatRate;
	
	float prevUpdate ;
	
	public Seeker seeker;
	bool complete = false;
	List<Vector3> list = new List<Vector3>();
	// Use this for initialization
	void Start () 
	{
		prevUpdate = Time.time;
		complete = false;
		
		path = seeker.StartPath (transform.position,finish.transform.position);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (path.vectorPath != null && !list.Equals(path.vectorPath))
		{
		complete = true;
		};
		if (Time.time - prevUpdate > repeatRate && complete) 
		{
			Vector3 p = path.vectorPath[0] - transform.position;
			p = new Vector3(p.x, 0,p.z).normalized;
			list = path.vectorPath;
			Debug.Log(p.ToString());
			complete = false;
			prevUpdate = Time.time;
			path = seeker.StartPath (transform.position,finish.transform.position);
		}
		
	}
	void OnTriggerEnter(Collider Obj)
	{
		if(Obj.name == "B")
		{
			GetComponentInChildren<TimeScript>().Won();	
		}
	}
}
