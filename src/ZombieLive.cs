using UnityEngine;

public class ZombieLive : MonoBehaviour {
	
	public int hit;
	// Use this for initialization
	void Start () {
		
		hit = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Counts one hit per call whatever the weapon power.
	/// </summary>
	public void Hit(int PowerofWeapon){
		hit = hit + 1;
		Debug.Log("Zombie och");
	}
	
}
