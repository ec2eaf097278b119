using UnityEngine;

public class LevelSurviveTime : MonoBehaviour {
	/// <summary>
	/// Spawn interval is 1/birthCount seconds: 2 gives one robot every half second, and 0 stops
	/// spawning.
	/// </summary>
	public float birthCount;/*robots per minute*/
	public GameObject RobotPrefub;/*our robots prefub*/
	public int maxNumberOfBirth;/*max number of birtyh robots*/
	public GameObject[] pointOfBirth;/*point of Birth in any time len bot birth in any place*/
	private int numberOfBirth;/*number of birth robots*/
	private TimeScript timeScript;/*for losing*/
	private float prevBirth;/*previous time of birt*/
	private GameObject[] _robots;
	// Use this for initialization
	void Start () {
		numberOfBirth=0;
		prevBirth=Time.time;
		// All robots are created inactive up front and only switched on later; the array has one
		// unused slot.
		_robots=new GameObject[maxNumberOfBirth+1];
		for(int i=0;i<maxNumberOfBirth;i++){
			// Picks any of the spawn points.
			int tmp=Random.Range(0,pointOfBirth.Length);
			_robots[i] = Instantiate(RobotPrefub,pointOfBirth[tmp].transform.position,pointOfBirth[tmp].transform.rotation) as GameObject;
			_robots[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Stops after maxNumberOfBirth robots; none are reused.
		if(numberOfBirth<maxNumberOfBirth && Time.time-prevBirth>1.0f/birthCount){
			
			_robots[numberOfBirth].SetActive(true);
			prevBirth=Time.time;
			numberOfBirth++;
			
		}
	}
}
