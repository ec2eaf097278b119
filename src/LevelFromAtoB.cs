using UnityEngine;

[RequireComponent (typeof (Seeker))]
public class LevelFromAtoB : AIPath {
	private float beginTime;/*begin time of loading*/
	public GameObject endOfPathEffect;/*we need it for EMarker*/
	private Vector3 previousDir;/*start direction*/
	
	public GameObject pointPrefub;/*our point prefub*/
	public GameObject Map;/*for destroying our point if we change level*/
	private GameObject point;/*our Point*/
	protected Vector3 lastTarget;
	public float sleepVelocity = 0.4f;

	public void Start () {
		target = GameObject.Find("B").transform;/*find B*/
	
		/*here we save our point in the game oblect and assingn him to map,then map destroy our point*/
		point =  Instantiate (pointPrefub, transform.position, Quaternion.identity) as GameObject;
		point.transform.parent=Map.transform;


		Debug.Log(point.transform.position.ToString());
		base.Start();
	}


	/*This function we use for creating endOfPathEffect every traget
	 * if distance<1.0 thats we didnt create effect*/
	public override void OnTargetReached () {
		// Effects closer than 1 unit to the last one are skipped, so repeated target hits in one
		// place spawn one effect.
		if (endOfPathEffect != null && Vector3.Distance (tr.position, lastTarget) > 1) {
			Instantiate (endOfPathEffect, tr.position, tr.rotation);/*Instantiaye effect*/
			lastTarget = tr.position;/*here we save last target for furture math*/
		}
	}


	/*for find position of feets*/
	public override Vector3 GetFeetPosition () {
		return tr.position;
	}

	protected void Update () {

		int A; /*variable for smooth transaction*/
		// Aims at the fourth path node when the path has at least four, which smooths the marker's
		// turns; otherwise at the first.
		if(path!=null&&path.vectorPath.Count>=4)A=3;else A=0;
		
		if ( path != null&&path.vectorPath.Count!=0) {
			Vector2 normXZ = new Vector2(path.vectorPath[A].x-transform.position.x,path.vectorPath[A].z-transform.position.z).normalized;
			// The direction is scaled to radius 0.38 and set in the marker's local XY plane at
			// depth -10 under Map.
			normXZ.x*=0.38f;
			normXZ.y*=0.38f;
			point.transform.localPosition=new Vector3(normXZ.x,normXZ.y,-10);


		} 

	}
}
