/*
 * Main menu. On Android, Start shows banner and interstitial ads, initializes the ad services and,
 * on successive visits, alternates between two video ad routines using the 'ads_vid' flag. Buttons
 * load scene 2, quit or open store pages, and most ignore presses while the exit dialog is
 * showing.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour {
	public GameObject Play;
	public GameObject Exit;
	private GameObject Rate;
	public GameObject More;
	
	
	public Camera ControllerCamera;
	
	private RaycastHit hit;
	
	
	public AudioClip click;
	
	
	public GameObject exitDailog;
	public GameObject yes;
	public GameObject no;
	
	
	
	// Use this for initialization
	void Start () {
		
		
		
		if(Application.platform == RuntimePlatform.Android){
			
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.AboveLeft);
		 
        AdmobAd.Instance().ShowBannerAd(); 
			
		AdmobAd.Instance().ShowInterstitialAd();
			AdsTest.InitializeUnityAds(false);
			AdsTest. InitializeAdsColony();
			AdsTest. ResetToggles();
			AdsTest. InitializeChartboost();
			
			// ads_vid flips 0 to 1 to 0 on each Start, so successive visits take alternate
			// branches.
			if(PlayerPrefs.GetInt("ads_vid") == 0){
				
				StartCoroutine(AdsTest. displayunityads());
			PlayerPrefs.SetInt("ads_vid",1);}
			else{
			
			StartCoroutine(AdsTest.DisplayColonyAds());
			PlayerPrefs.SetInt("ads_vid",0);}
			
		
		}
	}
	
	// Update is called once per frame
	void Update () {
		
  
		
		
		
	}
	public void Playbutton()
		{
			// Ignored while the exit dialog is visible, so taps behind it do nothing.
			if(!exitDailog.activeSelf){
			audio.PlayOneShot(click);	
			Application.LoadLevel (2);
			
			}
		}
	public void ExitbuttonYes()
		{
			
			audio.PlayOneShot(click);	
			Application.Quit();
		}
	
	public void ExitbuttonNo()
		{
			audio.PlayOneShot(click);	
			exitDailog.SetActive(false);
		}

	
	
	public void rateGame(){
			audio.PlayOneShot(click);	
		Application.OpenURL ("market://details?id=com.example.rescuegame");
	}
	
	
	public void moreGames(){
		if(!exitDailog.activeSelf){
			audio.PlayOneShot(click);	
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
		}
	}
	
	public void confomExit(){
		if(!exitDailog.activeSelf){
			audio.PlayOneShot(click);	
			Application.Quit();
		}
	}
}
