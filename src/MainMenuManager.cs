/*
 * Drives the main menu scene: panels that fade in and out, the level grid, a garage for browsing,
 * buying and selecting trucks, language buttons, and free-money rewards. All progress is kept in
 * PlayerPrefs keys such as "LevelN", "TruckNPurc", "TruckNisSelected" and "SharedFace", and every
 * balance change goes through MoneySystem.MoneyAddRemove. Start unlocks level 1 and paints the
 * level buttons. It then sets up the language and garage state, writing defaults on a first
 * launch. In the garage, DirectionButtons moves TruckOrder and raises one CamPos flag. Update then
 * glides the camera to the matching CameraPositions entry, and prevention blocks further moves
 * until it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public GameObject Missions, Settings;
	/// <summary>
	/// Level buttons in order: element a-1 shows the state of PlayerPrefs key "Level"+a, so each
	/// array index is one less than its level number.
	/// </summary>
	public GameObject[] Levels;
	public Sprite lockSprite, unlockSprite;
	public Color LevelTextColor1, LevelTextColor2;

	public Text MissionsStatus;
	public GameObject Loading;
    public GameObject EngButton, TrButton, FrButton, RusButton;
	public Color SelectedLangColor, UnSelectedLangColor;

	public Text CompletedMissionsT;
	/// <summary>
	/// Number of unlocked levels counted by LevelControl. Level 1 is always unlocked, so the label
	/// shows this value minus one.
	/// </summary>
	int completedMissions;

	//Earning Money

	public GameObject earnMoneyMenu;
	public int FaceMoneyAmount, VideoMoneyAmount;
	public Image FacebookButton1,FacebookButton2,FacebookButtonI, WatchVideoButton,WatchVideoButtonI;
	public Color NotPressFace,PressFace,NotPressWatchVideo,PressWatchVideo, PressI,NotPressI;
	/// <summary>
	/// Static, so it lasts across scene loads within one run but is not saved. watchVideoButton
	/// requests a video while it is 0 to 5, which allows six requests, and EarnMoneyControl greys
	/// the button once it reaches 6.
	/// </summary>
	public static int CountOfWatchVideo;

	//Garage
	public Transform Camera;
	public GameObject Menu, Garage;
	public float CameraMoveSpeed;
	/// <summary>
	/// Indexed by TruckOrder-1, so truck 1 uses element 0. The CamPos flags reach only indices 0 to
	/// 5.
	/// </summary>
	public Transform[] CameraPositions;
	/// <summary>
	/// Upper bound for TruckOrder, and the number of "TruckNisSelected" keys cleared when a truck
	/// is selected.
	/// </summary>
	public int TruckCount = 5;
	public Color BuyedColor,BuyColor,SelectedColor;
	/// <summary>
	/// The price of truck N is TrucksPrice[N-1].
	/// </summary>
	public int[] TrucksPrice;
	/// <summary>
	/// Each flag asks Update to move the camera toward one CameraPositions entry, and Update clears
	/// the flag when the camera arrives.
	/// </summary>
	bool CamPos1, CamPos2, CamPos3, CamPos4, CamPos5, CamPos6;

	public Text GarageStatus;
	/// <summary>
	/// 1-based number of the truck shown in the garage. It is 0 only while GarageButton resets it,
	/// before DirectionButtons("Right") raises it to 1.
	/// </summary>
	int TruckOrder;

	/// <summary>
	/// True while the camera is travelling. DirectionButtons ignores presses while it is set, so
	/// the truck index and the camera cannot drift apart.
	/// </summary>
	bool prevention;
	public Image BuyButton;
	public Text BuyButtonText, PriceT;


	//GarageEarnMenu
	public GameObject GarageFreeMoneyMenu;

	LanguageSystem languageSystem;
    public ADSManager ADS;

    private void Awake()
	{
		// LanguageSystem must sit on the same GameObject, because every takeData call in the
		// garage and status code goes through this reference.
		languageSystem = gameObject.GetComponent<LanguageSystem>();
	}

	private void Start()
    {
		// This runs before LevelControl counts unlocked levels, so level 1 is counted and playable
		// even on a fresh install.
		PlayerPrefs.SetInt ("Level1", 1);
		LevelControl ();
		LanguageControl ();
	}

	private void Update()
	{
		//Camera
		if (CamPos1) {
			prevention = true;
			// MoveTowards never overshoots and moves at most Time.deltaTime*CameraMoveSpeed per
			// frame, so the camera ends exactly on the target. For example, at speed 10 and 60 fps
			// it moves about 0.17 units per frame.
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [0].position, Time.deltaTime * CameraMoveSpeed);
			// Unity's Vector3 == treats positions within a tiny distance as equal. Reaching the
			// target clears the flag and releases prevention, so the next direction press is
			// accepted.
			if (Camera.position == CameraPositions [0].position) {
				CamPos1 = false;
				prevention = false;
			}
		}

		if (CamPos2) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [1].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions [1].position) {
				CamPos2 = false;
				prevention = false;
			}
		}
		if (CamPos3) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [2].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions [2].position) {
				CamPos3 = false;
				prevention = false;
			}
		}

		if (CamPos4) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [3].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions [3].position) {
				CamPos4 = false;
				prevention = false;
			}
		}

		if (CamPos5) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [4].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions [4].position) {
				CamPos5 = false;
				prevention = false;
			}
		}

		if (CamPos6) {
			prevention = true;
			Camera.position = Vector3.MoveTowards (Camera.position, CameraPositions [5].position, Time.deltaTime * CameraMoveSpeed);
			if (Camera.position == CameraPositions [5].position) {
				CamPos6 = false;
				prevention = false;
			}
		}
	}

	//MENU BUTTONS

	public void MissionsButton()
	{
        // The banner stays hidden while the missions panel is open, and MissionsBackButton shows
        // it again. GameObject.Find needs a scene object named "ADS" that carries an ADSManager.
        StartCoroutine (FadeWindow("Open", Missions.GetComponent<CanvasGroup>()));
        GameObject.Find("ADS").GetComponent<ADSManager>().HideBanner();
    }

    public void MissionsBackButton()
	{
		GameObject.Find ("ADS").GetComponent<ADSManager> ().ShowBanner ();
		StartCoroutine (FadeWindow ("Close", Missions.GetComponent<CanvasGroup> ()));
	}

	public void SettingsButton()
	{
		StartCoroutine (FadeWindow ("Open", Settings.GetComponent<CanvasGroup> ()));
	}

	public void SettingsBackButton()
	{
		StartCoroutine (FadeWindow ("Close", Settings.GetComponent<CanvasGroup> ()));
	}

	//GARAGE SYSTEM

	public void GarageButton()
	{
		// Both fades are started in the same frame and run side by side as separate coroutines.
		StartCoroutine (FadeWindow ("Close", Menu.GetComponent<CanvasGroup> ()));
		StartCoroutine (FadeWindow ("Open", Garage.GetComponent<CanvasGroup> ()));
		// TruckOrder is set to 0 and the other flags are cleared so that the forced Right press
		// below lands on truck 1 and is not blocked by a move left over from an earlier visit.
		TruckOrder = 0;
		prevention = CamPos2 = CamPos3 = CamPos4 = CamPos5 = CamPos6 = false;
		DirectionButtons ("Right");
		RefreshGarageButtons ();
		CamPos1 = true;
	}


	public void BuySelectedButton()
	{
		// If the truck is owned, the press selects it: isSelected is cleared for trucks 1 to
		// TruckCount and then set for this one, so at most one of them stays selected.
		if (PlayerPrefs.GetInt ("Truck" + TruckOrder + "Purc") == 1) {
			for (int a = 1; a <= TruckCount; a++) {
				PlayerPrefs.SetInt ("Truck" + (a) + "isSelected", 0);
			}
			PlayerPrefs.SetInt ("Truck" + TruckOrder + "isSelected", 1);
			RefreshGarageButtons ();
		} else if (MoneySystem.MainMoney >= TrucksPrice [TruckOrder - 1]) {
			// Buying marks the truck as owned but does not select it. A second press goes through
			// the owned branch above and selects it.
			PlayerPrefs.SetInt ("Truck" + TruckOrder + "Purc", 1);
			GarageStatus.text = languageSystem.takeData ("PURCHASED");
			MoneySystem.MoneyAddRemove (-TrucksPrice [TruckOrder - 1]);
			// The status message is cleared 3.6 seconds later by CleanStatus.
			StartCoroutine (CleanStatus ());
			RefreshGarageButtons ();
		} else {
			GarageStatus.text = languageSystem.takeData ("NOT_ENOUGH_MONEY");
			StartCoroutine (CleanStatus ());
		}
	}

	public void FreeMoneyButton()
	{
		StartCoroutine (FadeWindow ("Open", earnMoneyMenu.GetComponent<CanvasGroup> ()));
	}

	public void GooglePlayServices() {}

	public void FreeMoneyBackButton()
	{
		StartCoroutine (FadeWindow ("Close", earnMoneyMenu.GetComponent<CanvasGroup> ()));
	}

	//EarningMoney
	public void LinkGit()
	{
		Application.OpenURL ("market://details?id=com.example.truckpark");
	}

	public void ShareFacebookButton()
	{
		// LoadFacebookMoney pays FaceMoneyAmount and sets "SharedFace" to 1, so this reward is
		// paid once per install.
		if (PlayerPrefs.GetInt ("SharedFace") != 1) {
			string link = "https://www.facebook.com/sharer/sharer.php?u=https%3A//play.google.com/store/apps/details?id=com.example.truckpark";
			Application.OpenURL (link);
			StartCoroutine (LoadFacebookMoney ());
		}
	}

    public void watchVideoButton()
    {
		// With the count at 0 to 5, a press increments it and sets ADSManager.instance.wantVideo.
		// The sixth press takes the count to 6, and any later press only recolours the buttons.
		if (CountOfWatchVideo <= 5) {
			CountOfWatchVideo++;
			ADSManager.instance.wantVideo = true;
		} else {
			EarnMoneyControl ();
		}
	}

	/// <summary>
	/// Owned trucks show SELECT, or SELECTED in SelectedColor when flagged. Unowned trucks show BUY
	/// and their price.
	/// </summary>
	void RefreshGarageButtons()
	{
		if (PlayerPrefs.GetInt ("Truck" + TruckOrder + "Purc") == 1) {
			BuyButtonText.text = languageSystem.takeData ("SELECT");
			BuyButton.color = BuyedColor;
			PriceT.text = languageSystem.takeData ("PURCHASED");
			if (PlayerPrefs.GetInt ("Truck" + (TruckOrder) + "isSelected") == 1) {
				BuyButtonText.text = languageSystem.takeData ("SELECTED");
				BuyButton.color = SelectedColor;
			}
		} else {
			BuyButtonText.text = languageSystem.takeData ("BUY");
			BuyButton.color = BuyColor;
			// TruckOrder 0 has no price entry (index -1), so the price text is left unchanged for
			// it.
			if (TruckOrder != 0) {
				PriceT.text = "$"+TrucksPrice[TruckOrder-1];
			}
		}

	}

	public void GarageFreeMoneyButton()
	{
		StartCoroutine (FadeWindow ("Open", GarageFreeMoneyMenu.GetComponent<CanvasGroup> ()));
	}

	public void GarageFreeMoneyBackButton()
	{
		StartCoroutine (FadeWindow ("Close", GarageFreeMoneyMenu.GetComponent<CanvasGroup> ()));
	}

	public void GarageBackButton()
	{
		// A bottom banner is created again when the player leaves the garage.
		GameObject.Find ("ADS").GetComponent<ADSManager> ().CreateBannerBottom ();
		StartCoroutine (FadeWindow ("Open", Menu.GetComponent<CanvasGroup> ()));
		StartCoroutine (FadeWindow ("Close", Garage.GetComponent<CanvasGroup> ()));
	}

	/// <summary>
	/// "Right" steps forward and any other string steps back, clamped to the range 1 to TruckCount.
	/// At either end the clamp restores the index without refreshing anything or moving the camera:
	/// with TruckCount 5 and TruckOrder 5, Right goes to 6 and is set back to 5.
	/// </summary>
	public void DirectionButtons(string type)
	{
		if (type == "Right") {
			if (!prevention) {
				TruckOrder++;
				if (TruckOrder > TruckCount) {
					TruckOrder = TruckCount;
				} else {
					RefreshGarageButtons ();
					// Only truck numbers 1 to 6 have a camera flag. A larger TruckOrder still
					// refreshes the buttons but leaves the camera where it is.
					if (TruckOrder == 1) {
						CamPos1 = true;
					} else if (TruckOrder == 2) {
						CamPos2 = true;
					} else if (TruckOrder == 3) {
						CamPos3 = true;
					} else if (TruckOrder == 4) {
						CamPos4 = true;
					} else if (TruckOrder == 5) {
						CamPos5 = true;
					} else if (TruckOrder == 6) {
						CamPos6 = true;
					}
				}
			} 
		} else {
			if (!prevention) {
				TruckOrder--;
				if (TruckOrder <= 0) {
					TruckOrder = 1;
				} else {
					RefreshGarageButtons ();
					if (TruckOrder == 1) {
						CamPos1 = true;
					} else if (TruckOrder == 2) {
						CamPos2 = true;
					} else if (TruckOrder == 3) {
						CamPos3 = true;
					} else if (TruckOrder == 4) {
						CamPos4 = true;
					} else if (TruckOrder == 5) {
						CamPos5 = true;
					} else if (TruckOrder == 6) {
						CamPos6 = true;
					}
				}
			}
		}
	}

	//Levels
	public void ClickLevel(int Level)
	{
		// Only levels whose key is 1 load, and the level number is passed straight through as the
		// build scene index.
		if (PlayerPrefs.GetInt ("Level" + Level) == 1) {
			OpenScene (Level);
		}
	}

	public void OpenScene(int level)
	{
		// The interstitial and the Loading panel are triggered before Application.LoadLevel
		// replaces the scene.
		GameObject.Find ("ADS").GetComponent<ADSManager> ().ShowAdmobInterstital ();
		Loading.SetActive (true);
        Application.LoadLevel(level);
    }

	//LANGUAGE
	public void ClickLanguage(string LangCode)
	{
		// prepareLang reads the saved code back, recolours the language buttons and refreshes the
		// texts.
		PlayerPrefs.SetString ("selectedLang", LangCode);
		prepareLang ();
	}

	public void AddVideoEarnings()
	{
		// MoneySystem adds VideoMoneyAmount and saves the new total.
		MoneySystem.MoneyAddRemove (VideoMoneyAmount);
	}

	/// <summary>
	/// Colours the reward buttons from saved state. The video buttons change only once six requests
	/// have been made, and nothing here sets them back to the unpressed colours.
	/// </summary>
	void EarnMoneyControl()
	{
		if (PlayerPrefs.GetInt ("SharedFace") != 1) {
			FacebookButton1.color = NotPressFace;
			FacebookButton2.color = NotPressFace;
			FacebookButtonI.color = NotPressI;
		} else {
			FacebookButton1.color = PressFace;
			FacebookButton2.color = PressFace;
			FacebookButtonI.color = PressI;
		}
		if (CountOfWatchVideo >= 6) {
			WatchVideoButton.color = PressWatchVideo;
			WatchVideoButtonI.color = PressI;
		}
	}

	//ControlFuncrions -----------------------------
	void LanguageControl()
	{
		// "FirstEnter" separates returning players from a first launch. On a first launch truck 1
		// is made owned and selected, a language is chosen from Application.systemLanguage with EN
		// as the fallback, and the flag is then written. Both paths start KullaniciEkle unless
		// "kullaniciKaydedildi" is already 1.
		if (PlayerPrefs.GetInt ("FirstEnter") == 1) {
			prepareLang ();
			RefreshGarageButtons ();
			EarnMoneyControl ();
			if (PlayerPrefs.GetInt ("kullaniciKaydedildi") != 1) {
				StartCoroutine (KullaniciEkle ());
			}
		} else {
			PlayerPrefs.SetInt ("Truck" + (1) + "isSelected", 1);
			PlayerPrefs.SetInt ("Truck" + (1) + "Purc", 1);
			RefreshGarageButtons ();
			// ToString gives the SystemLanguage enum name, such as "English" or "Turkish", which
			// the cases below match.
			string lang = Application.systemLanguage.ToString ();
			switch (lang) {
			case "English":
				PlayerPrefs.SetString ("selectedLang", "EN");
				break;
			case "Turkish":
				PlayerPrefs.SetString ("selectedLang", "TR");
				break;
			case "French":
				PlayerPrefs.SetString ("selectedLang", "FR");
				break;
			case "Russian":
				PlayerPrefs.SetString ("selectedLang", "RU");
				break;
			default:
				PlayerPrefs.SetString ("selectedLang", "EN");
				break;
			}
			PlayerPrefs.SetInt ("FirstEnter", 1);
			prepareLang ();
			if (PlayerPrefs.GetInt ("kullaniciKaydedildi") != 1) {
				StartCoroutine (KullaniciEkle ());
			}
		}
	}

	void prepareLang()
	{
		// Any code other than the four handled here, including an unset key, falls to the default
		// and highlights English.
		string selectedLang = PlayerPrefs.GetString ("selectedLang");
		switch (selectedLang) {
		case "EN":
			EngButton.GetComponent<Image> ().color = SelectedLangColor;
			TrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			FrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			RusButton.GetComponent<Image> ().color = UnSelectedLangColor;
			break;
		case "TR":
			EngButton.GetComponent<Image> ().color = UnSelectedLangColor;
			TrButton.GetComponent<Image> ().color = SelectedLangColor;
			FrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			RusButton.GetComponent<Image> ().color = UnSelectedLangColor;
			break;
		case "FR":
			EngButton.GetComponent<Image> ().color = UnSelectedLangColor;
			TrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			FrButton.GetComponent<Image> ().color = SelectedLangColor;
			RusButton.GetComponent<Image> ().color = UnSelectedLangColor;
			break;
		case "RU":
			EngButton.GetComponent<Image> ().color = UnSelectedLangColor;
			TrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			FrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			RusButton.GetComponent<Image> ().color = SelectedLangColor;
			break;
		default:
			EngButton.GetComponent<Image> ().color = SelectedLangColor;
			TrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			FrButton.GetComponent<Image> ().color = UnSelectedLangColor;
			RusButton.GetComponent<Image> ().color = UnSelectedLangColor;
			break;
		}
		ChangeTexts ();
	}

	void LevelControl()
	{
		// Unlocked levels get unlockSprite and LevelTextColor1 on every direct child named "Text".
		// Locked levels get lockSprite and LevelTextColor2.
		for (int a = 1; a <= Levels.Length; a++) {
			if (PlayerPrefs.GetInt ("Level" + a) == 1) {
				completedMissions++;
				Levels [a - 1].GetComponent<Image> ().sprite = unlockSprite;
				Transform child = Levels [a - 1].transform;
				foreach (Transform child2 in child) {
					if (child2.name == "Text") {
						child2.GetComponent<Text> ().color = LevelTextColor1;
					}
				}
			} else {
				Levels [a - 1].GetComponent<Image> ().sprite = lockSprite;
				Transform child = Levels [a - 1].transform;
				foreach (Transform child2 in child) {
					if (child2.name == "Text") {
						child2.GetComponent<Text> ().color = LevelTextColor2;
					}
				}
			}
		}
		// Level 1 is always unlocked, so unlocked minus one is the number of missions finished.
		// For example, with levels 1 to 4 unlocked the label shows 3.
		CompletedMissionsT.text = (completedMissions - 1).ToString ();
		if (PlayerPrefs.GetInt ("kullaniciKaydedildi") == 1) {
			// The raw unlocked count, without the minus one, is sent only after registration has
			// stored an id.
			StartCoroutine (LevelGuncelle (completedMissions.ToString ()));
		}
	}

	/// <summary>
	/// Clears both status labels after 3.6 seconds. A second call within that window starts its own
	/// timer, and the earlier timer clears the newer message too.
	/// </summary>
	IEnumerator CleanStatus()
	{
		yield return new WaitForSeconds(3.6f);
		GarageStatus.text = string.Empty;
		MissionsStatus.text = string.Empty;
	}

	IEnumerator LoadFacebookMoney()
	{
		// The money and the "SharedFace" flag are written only after this 0.01 second wait, then
		// the buttons are recoloured.
		yield return new WaitForSeconds(.01f);
		MoneySystem.MoneyAddRemove (FaceMoneyAmount);
		PlayerPrefs.SetInt ("SharedFace", 1);
		EarnMoneyControl ();
	}

	/// <summary>
	/// "Close" lowers alpha by 0.05 twenty times, from 1 to 0, and deactivates the object once
	/// alpha reaches 0. Any other type sets alpha to 0, activates the object and raises alpha by
	/// 0.05 twenty times. Each step waits at least one frame, so a fade at 60 fps takes about 20
	/// frames, roughly 0.33 seconds.
	/// </summary>
	IEnumerator FadeWindow(string type, CanvasGroup canvasGroup)
    {
		if (type == "Close") {
			for (int a = 0; a < 20; a++) {
				yield return new WaitForSeconds (0.005f);
				canvasGroup.alpha -= 0.05f;
				if (canvasGroup.alpha <= 0) {
					canvasGroup.gameObject.SetActive (false);
				}
			}
		} else {
			canvasGroup.alpha = 0f;
			canvasGroup.gameObject.SetActive (true);
			for (int a = 0; a < 20; a++) {
				yield return new WaitForSeconds (0.01f);
				canvasGroup.alpha += 0.05f;
			}
		}
	}

	void ChangeTexts()
	{
		// The visible texts are refreshed by a LanguageManager on the same GameObject.
		gameObject.GetComponent<LanguageManager> ().ChangeTexts ();
	}

	/// <summary>
	/// Posts action "Giris" and saves the response body as the "id" that LevelGuncelle sends later.
	/// It then sets "kullaniciKaydedildi" to 1, and callers check that flag so they do not start
	/// this again.
	/// </summary>
	IEnumerator KullaniciEkle()
	{
		WWWForm form = new WWWForm();
		form.AddField("action","Giris");
		string url = "";
		WWW w = new WWW(url, form);
		yield return w;
		PlayerPrefs.SetString("id", w.text);
		PlayerPrefs.SetInt ("kullaniciKaydedildi", 1);
	}

	/// <summary>
	/// Posts action "LevelUpdate" with the stored id and the level count. The response is not read.
	/// </summary>
	IEnumerator LevelGuncelle(string LevelX)
	{
		WWWForm form = new WWWForm();
		form.AddField("action","LevelUpdate");
		form.AddField("id",PlayerPrefs.GetString("id"));
		form.AddField("Level", LevelX);
		string url = "";
		WWW w = new WWW(url, form);
		yield return w;
	}
}
