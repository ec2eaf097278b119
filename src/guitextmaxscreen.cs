/*
 * Each frame, scales the GUITexture to fit inside the screen at the texture's own aspect, centered
 * horizontally at y 0.
 */
using UnityEngine;

public class guitextmaxscreen : MonoBehaviour {
	private GUITexture myGUITexture;
	void Awake()
	{
		myGUITexture = gameObject.GetComponent("GUITexture") as GUITexture;
	}
 
	void Update()
	{
		
		int textureHeight = guiTexture.texture.height;
		int textureWidth = guiTexture.texture.width;
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		float screenRatio = (float)screenWidth / screenHeight;
		float textureRatio = (float)textureWidth / textureHeight;
		
		int insetHeight;
		int insetWidth;
		
		// For example, a 1024×768 texture on a 1920×1080 screen gives 1440×1080 at x = 960 − 720 =
		// 240.
		if (textureRatio <= screenRatio)
		{
			insetHeight = screenHeight;
			insetWidth = (int)(screenHeight * textureRatio);
		} 
		else
		{
			insetWidth = screenWidth;
			insetHeight = (int)(insetWidth / textureRatio);
		}
		
		float insetX = (float)(screenWidth/2 - insetWidth/2);
		
		myGUITexture.pixelInset = new Rect(insetX,(float)(insetHeight - insetHeight),insetWidth,insetHeight);
	}
}
