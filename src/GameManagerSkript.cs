/*
 * Drives the main menu: three windows swapped with a short tween, a quest text typed out one
 * character at a time, coin and gem upgrades, in-app purchases and Chartboost ads. Player progress
 * is read and written through the GameData component on the object named "Gamedata", and its
 * values are mirrored into text meshes every Update. Button handlers are wired in OnEnable and
 * purchase callbacks in Start. While executedPurchase is set, new purchases, free-gem offers and
 * returning to page 1 are blocked until a purchase callback clears it.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using Chartboost;
using System;
 
[AddComponentMenu("2D Toolkit/Demo/tk2dUIDemoController")]
 
public class GameManagerSkript : TapjoyPlugin
{
	public GameObject gamedata;
	private GameData GD;
	public GameObject window1;
	public GameObject window2;
	public GameObject window3;
	public tk2dUIItem BackFromUpgradePage;
	public tk2dUIItem BackFromShopPage;
	public tk2dUIItem Play;
	public tk2dUIItem Accept;
	public tk2dUIItem Shop;
	public tk2dUIItem ShopOnGems;
	public tk2dUIItem FreeGems1;
	public tk2dUIItem FreeGems2;
	public TextMesh HealtCount;
	public int HealtCost;
	public int WeaponUpdateCost;
	public TextMesh WeaponPowerCount;
	public tk2dUIItem BayHealt;
	public tk2dUIItem UpgradeWeapon;
	public tk2dUIItem Leaderboard;
	public tk2dUIItem Achievement;
	public tk2dUIItem[] bayCoins;
	public tk2dUIItem[] bayGem;
	public tk2dUIItem bayCoinsAndGem;
	private int sizeOfPurchase;
	public TextMesh Quest;
	public TextMesh GemCount;
	public TextMesh CounsCount;
	public tk2dUIItem Sound;
	public tk2dSprite SoundSptite;
	public bool soundOn;
	private float timeSincePageStart;
	private GameObject currWindow;
	public ShowOffers SO;
	/// <summary>
	/// Seconds between typed quest characters. The "_" cursor is dropped after half this interval,
	/// so it blinks once per character.
	/// </summary>
	public float speedWritingQuest;
    private int alreadyWrited;
    private float prevWritedTime;
    private string quest;
    private string write;
    /// <summary>
    /// Set when typing ends or when Accept skips it. After that, Accept switches to page 2.
    /// </summary>
    private bool completeWritingQuest;
	/// <summary>
	/// True from a Buy call until a success, cancel or error callback clears it.
	/// </summary>
	private bool executedPurchase;
	public TextMesh wait;
	/// <summary>
	/// Cleared once Update shows an ad, so Update shows at most one.
	/// </summary>
	private bool didNotShowed=true;
	private bool startOnPage1=true;
	
	void Awake()
	{
		gamedata=GameObject.Find("Gamedata");
		GD=gamedata.GetComponent<GameData>();
		if(!startOnPage1){
			GoToPage2();	
		}
		currWindow=window1;
		completeWritingQuest=false;
		wait.text=string.Empty;
	}
	
	void Start () {
		// If both the "menu" interstitial and the more-apps page are cached, one is picked with
		// equal chance, because Random.Range(0,2) with int arguments returns 0 or 1. Otherwise
		// whichever one is cached is shown.
		if(Chartboost.CBBinding.hasCachedInterstitial("menu")&&Chartboost.CBBinding.hasCachedMoreApps()){
			if(UnityEngine.Random.Range(0,2)==0)
				Chartboost.CBBinding.showInterstitial("menu");
			else
				Chartboost.CBBinding.showMoreApps();
		}else if(Chartboost.CBBinding.hasCachedInterstitial("menu")){
			Chartboost.CBBinding.showInterstitial("menu");
		}else if(Chartboost.CBBinding.hasCachedMoreApps()){
			Chartboost.CBBinding.showMoreApps();
		}
		string tmp=String.Empty;
		wait.text=tmp;
		SO=GameObject.Find("TapjoyPlugin").GetComponent<ShowOffers>();
		
		// The quest index wraps over six entries: Level 7 gives (7-1)%6 = 0, the same quest as
		// Level 1.
		quest=LocalSkript.SharedLocalSkript.quest((GD.Level-1)%6);
		// These subscriptions are removed in OnDestroy, not OnDisable, so they last for the
		// object's whole lifetime.
		IAPManager.PurchaseManager.OnItemPurchased+=itemPurchased;
		IAPManager.PurchaseManager.OnItemPurchasingCancel+=purchasCancel;
		IAPManager.PurchaseManager.OnItemPurchasingError+=purchasError;
		SocialHelper.ReportScore("YOUR_LEADERBOARD_ID",GameData.SharedGameData.AllCoins,true);
		// The thresholds are checked on every Start. With 20 kills, the 5, 10 and 20 achievements
		// are reported.
		if(GameData.SharedGameData.KilledRobots>=5)SocialHelper.UnlockAchievement("com.pririrex.robotattack.5",true);
		if(GameData.SharedGameData.KilledRobots>=10)SocialHelper.UnlockAchievement("com.pririrex.robotattack.10",true);
		if(GameData.SharedGameData.KilledRobots>=20)SocialHelper.UnlockAchievement("com.pririrex.robotattack.20",true);
		if(GameData.SharedGameData.KilledRobots>=50)SocialHelper.UnlockAchievement("com.pririrex.robotattack.50",true);

	}

	void Update () {
		// Repeats Start's ad choice each frame until something is shown, which covers ads that
		// finish caching after Start.
		if(didNotShowed){
				
			if(Chartboost.CBBinding.hasCachedInterstitial("menu")&&Chartboost.CBBinding.hasCachedMoreApps()){
				if(UnityEngine.Random.Range(0,2)==0){
					Chartboost.CBBinding.showInterstitial("menu");
				didNotShowed=false;
				}else{
					Chartboost.CBBinding.showMoreApps();
				didNotShowed=false;
				}
			}else if(Chartboost.CBBinding.hasCachedInterstitial("menu")){
				Chartboost.CBBinding.showInterstitial("menu");
				didNotShowed=false;
			}else if(Chartboost.CBBinding.hasCachedMoreApps()){
				Chartboost.CBBinding.showMoreApps();
				didNotShowed=false;
			}
			
		}
		// soundOn and the sprite are derived again from GD.Sound every frame. A value of 1 means
		// on, and any other value means off.
		if(GD.Sound==1){
			soundOn=true;
			SoundSptite.SetSprite("sound_on");
		}else{
			soundOn=false;
			SoundSptite.SetSprite("sound_off");
		}
		// Types one character per interval. With a 5-character quest, five ticks bring
		// alreadyWrited to 5 and stop the typing.
		if(!completeWritingQuest && (Time.time-prevWritedTime)>speedWritingQuest){
			write=write+quest[alreadyWrited];
			Quest.text=write+"_";
			alreadyWrited++;
			prevWritedTime=Time.time;
			if(alreadyWrited>=quest.Length)completeWritingQuest=true;
		}else if(!completeWritingQuest && (Time.time-prevWritedTime)>speedWritingQuest/2){
			Quest.text=write;
		}
	
		// Copies the GameData values into the counters every frame, so changes from purchases or
		// upgrades show up without extra calls.
		HealtCount.text=GD.HealtCount.ToString();
		WeaponPowerCount.text=GD.WeaponPower.ToString();
		GemCount.text=GD.Gems.ToString();
		CounsCount.text=GD.Coins.ToString();
	}

	/// <summary>
	/// bayCoins and bayGem must each hold at least four items, indexed 0 to 3.
	/// </summary>
	private void OnEnable() {
		Achievement.OnClick+=ShowAch;
		Leaderboard.OnClick+=ShowLeader;
		
		FreeGems1.OnClick+=taptoSO;
		FreeGems2.OnClick+=taptoSO;
		
		bayCoins[0].OnClick+=BayCoins100;
		bayCoins[1].OnClick+=BayCoins500;
		bayCoins[2].OnClick+=BayCoins1000;
		bayCoins[3].OnClick+=BayCoins2500;
		
		bayGem[0].OnClick+=BayGem3;
		bayGem[1].OnClick+=BayGem10;
		bayGem[2].OnClick+=BayGem20;
		bayGem[3].OnClick+=BayGem50;
		bayCoinsAndGem.OnClick+=BayCoinsAndGem;
		
		Shop.OnClick+=GoToPage3;
		
		Sound.OnClick+=SoundControl;
		
		Accept.OnClick+=AcceptQuest;
		BackFromUpgradePage.OnClick+=GoToPage1;
		Play.OnClick+=LoadNextLevel;
		BayHealt.OnClick+=UpdateHealt;
		UpgradeWeapon.OnClick+=UpdateWeapon;
		BackFromShopPage.OnClick+=GoToPage1;
		ShopOnGems.OnClick+=GoToPage3;
	}
	
	void OnDestroy() {
		IAPManager.PurchaseManager.OnItemPurchased-=itemPurchased;
		IAPManager.PurchaseManager.OnItemPurchasingCancel-=purchasCancel;
		IAPManager.PurchaseManager.OnItemPurchasingError-=purchasError;
	}
	
	private void OnDisable() {
		Leaderboard.OnClick-=ShowLeader;
		Achievement.OnClick-=ShowAch;
		
		FreeGems1.OnClick-=taptoSO;
		FreeGems2.OnClick-=taptoSO;
		
		Play.OnClick-=LoadNextLevel;
		Accept.OnClick-=AcceptQuest;
		BackFromUpgradePage.OnClick-=GoToPage1;
		BackFromShopPage.OnClick-=GoToPage1;
	}
	
	
	/// <summary>
	/// All three callbacks end the pending state and clear the wait text. Only a success also
	/// reports the first-purchase achievement.
	/// </summary>
	private void itemPurchased(PurchaseInformation info) {
		executedPurchase=false;
		wait.text=String.Empty;
		
		SocialHelper.UnlockAchievement("com.pririrex.robotattack.firstbay",true);
	}
	private void purchasCancel(){
		executedPurchase=false;
		wait.text=String.Empty;
	}
	private void purchasError(String e){
		executedPurchase=false;
		wait.text=String.Empty;
		
	}
	
	private void taptoSO(){
		if(!executedPurchase)SO.SO();
	}
	
	/// <summary>
	/// A first press while the quest is typing shows the full text and ends the typing. The next
	/// press moves to page 2.
	/// </summary>
	private void AcceptQuest(){
		if(completeWritingQuest){
			GoToPage2();
		}else{
			completeWritingQuest=true;
			Quest.text=quest;
		}
	}
	
	/// <summary>
	/// Flips soundOn and saves it as 1 or 0 through GD.setSound, which Update then reads back.
	/// </summary>
	private void SoundControl(){
		soundOn=!soundOn;
		if(soundOn){
			SoundSptite.SetSprite("sound_on");
			GD.setSound(1);
		}
		else{
			SoundSptite.SetSprite("sound_off");
			GD.setSound(0);
		}
	}
	
	/// <summary>
	/// Spends WeaponUpdateCost coins for one point of weapon power. With 100 coins and a cost of
	/// 100, the upgrade succeeds and leaves 0.
	/// </summary>
	private void UpdateWeapon(){
		if(GD.Coins>=WeaponUpdateCost){
			GD.setCoins(GD.Coins-WeaponUpdateCost);
			GD.setWeaponPower(GD.WeaponPower+1);
		}
	}
	
	private void UpdateHealt(){
		if(GD.Gems>=HealtCost){
			GD.setGems(GD.Gems-HealtCost);
			GD.setHealtCount(GD.HealtCount+1);
		}
	}
	
	/// <summary>
	/// Unlike pages 2 and 3, returning to page 1 is blocked while a purchase is pending.
	/// </summary>
	private void GoToPage1(){
		if(!currWindow.Equals(window1)&&!executedPurchase){
			timeSincePageStart=0;
			HideWindow(currWindow);
			ShowWindow(window1);
			currWindow=window1;
		}
	}
	
	private void GoToPage2(){
		
		// Nothing happens if this window is already current, so repeated clicks start no extra
		// tweens.
		if(!currWindow.Equals(window2)){
			timeSincePageStart=0;
			HideWindow(currWindow);
			ShowWindow(window2);
			currWindow=window2;
		}
	}
	
	private void GoToPage3(){
		if(!currWindow.Equals(window3)){
			timeSincePageStart=0;
			HideWindow(currWindow);
			ShowWindow(window3);
			currWindow=window3;
		}
	}
	
	
	
	/// <summary>
	/// Tweens position, scale and Z rotation over time seconds with a sine ease-out, so nt=0.5 maps
	/// to sin(pi/4)≈0.71. Time advances by tk2dUITime.deltaTime after each frame's yield. The end
	/// values are written after the loop, so the tween lands exactly on its target.
	/// </summary>
	private System.Collections.IEnumerator coTweenTransformTo(Transform transform, float time,
 Vector3 toPos, Vector3 toScale, float toRotation) {
  Vector3 fromPos = transform.localPosition;
  Vector3 fromScale = transform.localScale;
  Vector3 euler = transform.localEulerAngles;
  float fromRotation = euler.z; // assume no x / y rotation
  float t = 0.0f;
  while (t < time) {
   float nt = Mathf.Clamp01(t / time);
   nt = Mathf.Sin(nt * Mathf.PI * 0.5f);
   transform.localPosition = Vector3.Lerp(fromPos, toPos, nt);
   transform.localScale = Vector3.Lerp(fromScale, toScale, nt);
   euler.z = Mathf.Lerp(fromRotation, toRotation, nt);
   transform.localEulerAngles = euler;
   yield return 0;
   t += tk2dUITime.deltaTime;
  }
  euler.z = toRotation;
  transform.localPosition = toPos;
  transform.localScale = toScale;
  transform.localEulerAngles = euler;
 }

	/// <summary>
	/// The window enters from x=-5 at zero scale, tilted 10 degrees, and grows to the origin at
	/// full size in 0.3 seconds.
	/// </summary>
	private void ShowWindow(GameObject window)
 {
  Transform transform = window.transform;
  transform.localPosition = new Vector3(-5.0f, 0.0f, 0.0f);
  transform.localScale = Vector3.zero;
  transform.localEulerAngles = new Vector3(0.0f, 0.0f, 10.0f);
  StartCoroutine(coTweenTransformTo(transform, 0.3f,
   Vector3.zero, Vector3.one, 0.0f));
 }

 /// <summary>
 /// The window exits toward x=5 while shrinking to zero and tilting to -10 degrees. It is only
 /// scaled away, not deactivated.
 /// </summary>
 private void HideWindow(GameObject window)
 {
  Transform transform = window.transform;
  StartCoroutine(coTweenTransformTo(transform, 0.3f,
   new Vector3(5.0f, 0.0f, 0.0f), Vector3.zero, -10.0f));
 }
 
 	private void LoadNextLevel(){
		Application.LoadLevel("Rules");
	}
	
	/// <summary>
	/// Each buy handler sets the pending flag and the wait text before calling Buy, so a second tap
	/// before any callback is ignored.
	/// </summary>
	private void BayCoins100(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackcoins100");
		}
	}
	private void BayCoins500(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackcoins500");
		}
	}
	private void BayCoins1000(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackcoins1000");
		}
	}
	private void BayCoins2500(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackcoins2500");
		}
	}
	private void BayGem3(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackgem3");
		}
	}
	private void BayGem10(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackgem10");
		}
	}
	private void BayGem20(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackgem20");
		}
	}
	private void BayGem50(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackgem50");
		}
	}
	private void BayCoinsAndGem(){
		if(!executedPurchase){
			executedPurchase=true;
			wait.text="Please wait...";
			IAPManager.PurchaseManager.Buy("com.pririrex.robotattackpakk");
		}
	}
	
		
	private void ShowAch(){
		SocialHelper.ShowAchievementUI(true);
	}
	
	private void ShowLeader(){
		SocialHelper.ShowLeaderboardUI(true);
	}
}
