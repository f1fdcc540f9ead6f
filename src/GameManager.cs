/*
 * Runs a level: it picks the truck from the saved selection and handles the horn, the pause menu
 * and moving between scenes. Start enables the truck whose PlayerPrefs key "Truck<i>isSelected" is
 * 1, points the camera at it and calls ChangeVehicle to find its horn source. Update loops the
 * horn while the UI button is held and starts a short fade coroutine on release, using
 * hornReleased so the fade starts once per press. The scene buttons set Time.timeScale back to 1
 * before loading. NextButton checks the saved truck selections at certain levels to decide whether
 * to go on or return to scene 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	
	public AudioSource HornAudioSorce;

	public RCCUIController HornButton;
	public RCCCarCamera Camera;

	public GameObject Loading;
	public GameObject Pause;
	public GameObject PlayerUI;

	public bool isStart;
	public List<GameObject> Trucks = new List<GameObject>();
	public GameObject ReadsBuss;

	bool hornReleased= true;
	void Start () {
		AdmobPlugin.CreateInterstitial ("YOUR_GAME_INTERSTITIAL_AD_UNIT_ID", false);
		for (int i = 0; i < 6; i++) {
			if (PlayerPrefs.GetInt ("Truck" + i + "isSelected") == 1) {
				// Key index i maps to list index i-1, so the key Truck1isSelected enables
				// Trucks[0].
				Trucks[i-1].SetActive(true);
				Camera.playerCar = Trucks[i-1].transform;
				ChangeVehicle();
			}
		}
	}

	public void ChangeVehicle(){
		foreach (Transform child in Camera.playerCar) {
			if (child.name.Contains ("HornAudio")) {
				HornAudioSorce = child.GetComponent<AudioSource>();
			}
		}
		// The clip then comes from the horn child of the last truck in the list and replaces the
		// clip on the selected truck's own source.
		foreach (Transform child in Trucks[Trucks.Count-1].transform) {
			if (child.name.Contains ("HornAudio")) {
				HornAudioSorce.clip = child.GetComponent<AudioSource>().clip;
			}
		}
	}

	public void PauseB(string type){
		if (type == "open") {
			PlayerUI.SetActive (false);
			Pause.SetActive (true);
			// A timeScale of 0 freezes physics and scaled time; every other branch sets it back to
			// 1.
			Time.timeScale = 0;
			GameObject.Find("ADS").GetComponent<ADSManager>().ShowBanner();
		} else if (type == "resume") {
			PlayerUI.SetActive(true);
			Pause.SetActive (false);
			Time.timeScale = 1;
			GameObject.Find("ADS").GetComponent<ADSManager>().HideBanner();
		} else if (type == "restart") {
			Loading.SetActive(true);
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel);
			AdmobPlugin.ShowInterstitial();
			GameObject.Find("ADS").GetComponent<ADSManager>().HideBanner();
		} else {
			Loading.SetActive(true);
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
	}
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			// On Android the back button arrives as Escape; it leaves for the scene named MainMenu
			// and sets timeScale back to 1 in case the game was paused.
			if (Input.GetKey(KeyCode.Escape))
			{
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
				return;
			}
		}
		if (HornButton) {
			if (HornButton.pressing) {
				HornAudioSorce.volume = 1;
				if(!HornAudioSorce.isPlaying) {
					HornAudioSorce.loop = true;
					HornAudioSorce.Play();
					hornReleased = false;
				}
			}
			else{
				// hornReleased is false only after the button started the horn, so releasing it
				// begins the fade-out.
				if(!hornReleased){
					hornReleased = true;
					StartCoroutine(muteHornAudio());
				}
			}
		}
	}
	public void MainMenuButton(){
		Loading.SetActive (true);
		AdmobPlugin.ShowInterstitial ();
		Time.timeScale = 1;
		Application.LoadLevel (0);// id of main menu scene
	}
	public void NextButton(){
		Loading.SetActive (true);
		AdmobPlugin.ShowInterstitial ();
		Time.timeScale = 1;
		// Levels 6, 12, 20 and 25 act as gates whose minimum truck rises from 2 to 5. For example,
		// at level 12 with only Truck2 selected, the player goes back to scene 0. Level 30 always
		// goes back to scene 0.
		if (Application.loadedLevel == 6) {
			if(PlayerPrefs.GetInt ("Truck" + 2 + "isSelected") == 1
			   || PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1
			   || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1
			   || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1
			   ) {
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			else{
				Application.LoadLevel(0);
			}
		} else if (Application.loadedLevel == 12) {
			if(PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1
			   || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1
			   || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1
			   ) {
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			else{
				Application.LoadLevel(0);
			}
		} else if (Application.loadedLevel == 20) {
			if(PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1
			   || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1
			   ) {
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			else{
				Application.LoadLevel(0);
			}
		} else if (Application.loadedLevel == 25) {
			if(PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			else{
				Application.LoadLevel(0);
			}
		} else if (Application.loadedLevel == 30) {
			Application.LoadLevel(0);
		} else {
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
	IEnumerator muteHornAudio(){
		for (int i = 0; i < 10; i++) {
			// Ten steps of 0.1, about 9 ms apart, take the volume from 1 toward 0 in roughly 0.09
			// s; the last step stops the source and puts the volume back to 1 for the next press.
			yield return new WaitForSeconds (0.0089f);
				HornAudioSorce.volume -= 0.1f;
			if(i == 9){
				HornAudioSorce.loop = false;
				HornAudioSorce.Stop();
				HornAudioSorce.volume = 1;
			}
		}
	}
	void OnDrawGizmos(){
		if (isStart) {
			isStart = false;
		}
	}
}
