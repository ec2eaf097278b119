using UnityEngine;

public class GemCount : MonoBehaviour {
	
	private tk2dTextMesh _gemCount;
	
	// Use this for initialization
	void Start () {
		_gemCount = (tk2dTextMesh) GetComponent(typeof(tk2dTextMesh));
	}
	
	// Update is called once per frame
	void Update () {

		 int gems = GameData.SharedGameData.Gems;
		// Red when no gems are left to spend; the text refreshes every frame.
		if(gems < 1)
		{
			 _gemCount.color = Color.red;
		}
		else
		{
			 _gemCount.color = Color.white;
		}

		_gemCount.text = gems.ToString();
	}
}
