/*
 * Keeps one ad object alive across scene loads and drives its interstitial, banner and video ads.
 * Awake keeps a single instance through the static field. Start requests an interstitial, and in
 * the scene with build index 0 it also initializes video ads and builds a bottom banner. Each
 * later scene load swaps the banner: scene 0 destroys it, and other scenes replace it with a
 * hidden top banner that callers reveal with ShowBanner and hide with HideBanner. Video requests
 * go through the wantVideo flag, which Update polls until an ad is ready.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class ADSManager : MonoBehaviour {

	public static ADSManager instance = null;

	[HideInInspector]
	public bool wantVideo;

	public MainMenuManager MMM;

	private InterstitialAd interstitial;
	private BannerView bannerView;

	void Awake(){
		if (instance == null) {
			instance = this;
			// Persisting the object lets the ad objects survive scene changes; a second copy made
			// when a scene reloads destroys itself instead.
			DontDestroyOnLoad(this.gameObject.transform);
		} else if (this != instance)
			Destroy(this.gameObject);
	}
	void Start () {
		interstitial = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0) {
			CreateNewVideo();
			bannerView = new BannerView ("YOUR_BANNER_AD_UNIT_ID",AdSize.Banner, AdPosition.Bottom);
			AdRequest request2 = new AdRequest.Builder().Build();
			bannerView.LoadAd (request2);
		}
		else {
		}
	}
	public void OnLevelWasLoaded(int level){
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0) {
			CreateNewVideo();
			// Returning to scene 0 destroys the banner without building a new one, so later
			// HideBanner or ShowBanner calls need CreateBannerBottom first.
			bannerView.Destroy();
		}
		else {
			bannerView.Destroy();
			bannerView = new BannerView ("YOUR_BANNER_AD_UNIT_ID",AdSize.Banner, AdPosition.Top);
			AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd (request);
			// Hidden at once; GameManager.PauseB shows it while paused and hides it on resume.
			bannerView.Hide();
		}
	}
	public void RemoveBanner(){
	}
	public void CreateBannerBottom(){
		bannerView = new BannerView ("YOUR_BANNER_AD_UNIT_ID",AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd (request);
	}
	public void HideBanner(){
		bannerView.Hide ();
	}
	public void ShowBanner(){
		bannerView.Show ();
	}
	void CreateNewVideo(){
		Advertisement.Initialize ("");
	}
	public void CreateInterstital(){
		interstitial = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0) {
		}
	}
	public void ShowInterstital(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
		}
	}
	public void ShowAdmobInterstital(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
		}
	}
	void Update () {
		if (wantVideo) {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				// Earnings are credited in the same frame Show is called, and clearing the flag
				// makes one request show one video.
				MMM.AddVideoEarnings ();
				CreateNewVideo ();
				wantVideo = false;
				return;
			}
		}
	}
}
