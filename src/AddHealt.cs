/*
 * Shows the HealtCount charges beside an icon near the top right, and spends one by calling
 * msp.relive() when a touch begins on that area. The count comes from GameData on an object named
 * "Gamedata", or is 4 when that object is absent, and each spend is written back there.
 */
using UnityEngine;

public class AddHealt : MonoBehaviour {

	public MSPFps msp;
	public Texture healt;
	
	public Font font;
	
	class Btn{
		public bool FingerDown = false;
		public Rect FingerBound;
		public int FingerId = -1;
	};
	
	/// <summary>
	/// Screen size is read once, in Awake, so the layout keeps that resolution.
	/// </summary>
	Vector2 ScreenSize;
	GUIStyle style = new GUIStyle();
	
	Btn Healt = new Btn();

	private int HealtCount;
	private GameObject g;
	
	
	void Awake(){
		ScreenSize = new Vector2(Screen.width,Screen.height);
		
		style.font = font;
		style.alignment = TextAnchor.MiddleRight;
		style.fontSize = 30;
		style.normal.textColor =new Color(1, 0.5f, 0.5f, 1);
		
		// Touch positions measure y from the screen bottom, so this 70–80% band lines up with the
		// band 20–30% from the top that OnGUI draws in. On a 1000x500 screen it is Rect(800, 350,
		// 200, 50).
		Healt.FingerBound = new Rect(ScreenSize.x*0.8f,ScreenSize.y*0.7f,ScreenSize.x*0.2f,ScreenSize.y*0.1f);
	}
	
	void Start(){
		g = GameObject.Find("Gamedata");
		if (g == null){
			HealtCount = 4;
		} else {
			HealtCount = g.GetComponent<GameData>().HealtCount;
		}
		Debug.Log("HealtCount "+HealtCount);
	}
	
	void Update(){
		foreach (var touch in Input.touches){
			if(touch.phase==TouchPhase.Began && !Healt.FingerDown){
				
				Healt.FingerDown = Healt.FingerBound.Contains(touch.position);
				
				if(Healt.FingerDown){
					Healt.FingerId = touch.fingerId;
					// With no charges left, the touch is used up without calling relive.
					if (HealtCount > 0) {
						HealtCount--;
						if (g != null) {
							g.GetComponent<GameData>().setHealtCount(HealtCount);
						}
						msp.relive();	
					}
					
					
					Healt.FingerDown = false;
					Healt.FingerId = -1;
				} else {
					
				}
			}
		}
	}
	
	public void OnGUI() {
		if (HealtCount <= 0) {
			GUI.color = new Color(1,1,1,0.2f);
		} else {
			GUI.color = new Color(1,1,1,1);
		}
		
		GUI.DrawTexture(	new Rect(ScreenSize.x*0.88f,ScreenSize.y*0.2f,ScreenSize.y*0.1f,ScreenSize.y*0.1f),	healt);
		GUI.Label(	new Rect(ScreenSize.x*0.75f,ScreenSize.y*0.2f,ScreenSize.x*0.1f,ScreenSize.y*0.1f), HealtCount.ToString() ,style);
	}
}
