/*
 * Plays the win or lose clip at 0.4 × GameData's Sound volume, so 0.2 when Sound is 0.5.
 */
using UnityEngine;

public class WinAndLoseSounds : MonoBehaviour {
	
	public AudioClip win,haha;
	
	public void PlayLose()
	{
		audio.PlayOneShot(haha, 0.4f * GameData.SharedGameData.Sound);
	}
	
	public void PlayWin()
	{
		audio.PlayOneShot(win, 0.4f * GameData.SharedGameData.Sound);
	}
}
