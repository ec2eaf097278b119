/*
 * On click, shows a cached ad if there is one, then opens the pause window without the lose sound.
 */
using UnityEngine;

public class OpenPauseWindow : MonoBehaviour 
{
	
	public WindowManager pauseWM;
	
	// Use this for initialization
	void Start()
	{
		this.GetComponent<tk2dUIItem>().OnClick += ShowPauseWindow;
	}
	
	void ShowPauseWindow()
	{
	if( Chartboost.CBBinding.hasCachedInterstitial( "pause" ) && Chartboost.CBBinding.hasCachedMoreApps())
		{	
			// Range over ints excludes 2, so each ad kind is picked half the time.
			int r1 = Random.Range(0, 2);
			if(r1 == 0)
			{
			Chartboost.CBBinding.showInterstitial( "pause" );
			}
			else
			{
			Chartboost.CBBinding.showMoreApps();	
			}
			
		}
		else if(Chartboost.CBBinding.hasCachedInterstitial( "pause" ))
		{
			Chartboost.CBBinding.showInterstitial( "pause" );
		}
		else if(Chartboost.CBBinding.hasCachedMoreApps())
		{
			Chartboost.CBBinding.showMoreApps();
		}
	pauseWM.ShowWindow(false);
	}
}
