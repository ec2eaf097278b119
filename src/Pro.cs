/*
 * At start, collects for each room the objects hit by a 10-unit sphere cast from the room's
 * position along +z. It then deactivates the objects of rooms 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;
public class Pro : MonoBehaviour {
	public List<GameObject> rooms;
	private List<List<GameObject>> objectInRooms;
	private RaycastHit[] sphereHit;
	// Use this for initialization
	void Start () 
	{
		objectInRooms = new List<List<GameObject>>();
		for(int i = 0; i < rooms.Count; i++)
		{
			sphereHit = Physics.SphereCastAll(rooms[i].transform.position,10.0F,(new Vector3(0,0,1)), 10.0f);
			Debug.Log(sphereHit.Length.ToString());
			List<GameObject> temp = new List<GameObject>();
			for(int j= 0; j < sphereHit.Length; j++)
			{
				temp.Add(sphereHit[j].transform.gameObject);
			}
			objectInRooms.Add(temp);
		}
		// Needs at least four rooms. An object hit from two rooms sits in both lists.
		HideRoom(0);
		HideRoom(1);
		HideRoom(2);
		HideRoom(3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void HideRoom(int i)
	{
		for(int j = 0; j < objectInRooms[i].Count; j++)
		{
			objectInRooms[i][j].SetActive(false);	
		}
	}
}
