// Stand-ins for the ad services (the Leadbolt, Unity Ads, AdColony and Chartboost wrapper AdsTest,
// and AdmobAd): just the members that the scripts call. They show no ad.
using System.Collections;

public static class AdsTest {
	public static void ShowLeadboltAudioAD () {}
	public static void ShowLeadboltIntertestial () {}
	public static void ShowChatboost () {}
	public static void InitializeUnityAds (bool testMode) {}
	public static void InitializeAdsColony () {}
	public static void ResetToggles () {}
	public static void InitializeChartboost () {}
	public static IEnumerator displayunityads () { yield break; }
	public static IEnumerator DisplayColonyAds () { yield break; }
}

public class AdmobAd {
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { AboveLeft }
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance () { return instance; }
	public void LoadBannerAd (BannerAdType type, AdLayout layout) {}
	public void ShowBannerAd () {}
	public void ShowInterstitialAd () {}
	public void LoadInterstitialAd (bool testMode) {}
}
