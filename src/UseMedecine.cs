/*
 * Handles the medicine button. The count comes from GameData's HealtCount, or is 4 when no
 * Gamedata object exists. Each click with stock left spends one, writes the new count back,
 * revives the player and marks an active medicine tutorial complete.
 */
using UnityEngine;

public class UseMedecine : MonoBehaviour {
	public MSPFps msp;
	public tk2dUIItem use;
	public tk2dTextMesh count;
	public MedicineTutorial medTutor;
	private int _healtCount;
	private GameObject _g;
	// Use this for initialization
	void Start () {
		
		_g = GameObject.Find("Gamedata");
		if(_g == null)
		{
			_healtCount = 4;
		}
		else
		{
			_healtCount = _g.GetComponent<GameData>().HealtCount;
		}
		
		Debug.Log("HealtCount " + _healtCount);
			
		
		count.text = _healtCount.ToString();
		
		use.OnClick += Use;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	void Use()
	{
		if(_healtCount > 0)
		{
			--_healtCount;
			if(_g != null)
			{
				_g.GetComponent<GameData>().setHealtCount(_healtCount);
			}
			msp.relive();
			
			if(medTutor && medTutor.tutorActive && !medTutor.tutorComplete){
				medTutor.tutorComplete = true;
			}
			
		}
		count.text = _healtCount.ToString();
	}
}
