/*
 * Fills the menu's text meshes with localized strings from the LocalSkript component on the object
 * named "Localization". Fixed labels are set once in Start, and the sound label is refreshed every
 * frame from GameManagerSkript.soundOn.
 */
using UnityEngine;

public class ButtonLocal : MonoBehaviour {

	public TextMesh accept,shop,On,Off,Upgrade,Play,FreeG1,FreeG2,Achiev,Leader;
	public TextMesh[] Bay;
	public TextMesh weaponPower,countMed;
	private LocalSkript Local;

	/// <summary>
	/// Local is resolved in Awake so it is ready when Start runs.
	/// </summary>
	void Awake(){
		Local=GameObject.Find("Localization").GetComponent<LocalSkript>();
	}

	void Start () {
		accept.text=Local.Accept();
		shop.text=Local.Shop();
		Upgrade.text=Local.Upgrade();
		Play.text=Local.Play();
		for(int i=0;i<Bay.Length;i++){
			Bay[i].text=Local.Bay();
		}
		FreeG1.text=FreeG2.text=Local.FreeG();
		Achiev.text=Local.Achiv();
		Leader.text=Local.Leaders();
		weaponPower.text=Local.weaponPower();
		countMed.text=Local.count();
	}
	
	void Update () {
		if(GetComponent<GameManagerSkript>().soundOn){
			On.text=Local.On();
		}else{
			On.text=Local.Off();
		}
	}
}
