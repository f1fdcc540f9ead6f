/*
 * Main menu scenes are tested through clicks and waits. The tests cover language choice and its
 * button colours, fading windows and the banners they hide, level lock state, buying and selecting
 * in the garage, free-money rewards, the player requests, and the single ad object kept across
 * loads. Results are read from texts, colours, sprites, canvas alphas, prefs and printed lines.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {
	/// <summary>
	/// Reads the first Text under the named button, which holds its caption.
	/// </summary>
	static Text Caption (string button) { return Find (button).GetComponentInChildren<Text> (); }

	[Fact]
	public void M1_FirstLaunchSetsUpTheMenuInTheSystemLanguage () {
		// fr-FR is not a neutral culture, so systemLanguage takes its parent, French.
		CultureInfo.CurrentUICulture = new CultureInfo ("fr-FR");
		Host.Start ();
		for (int visit = 1; visit <= 2; visit++) {
			Assert.Equal ("Garage", Shown ("mainMenu.GarageT"));
			Assert.Equal ("Missions accomplies :", Shown ("mainMenu.MissionsCompletedT"));
			Assert.Equal (Menu.SelectedLangColor, Get<Image> ("FrButton").color);
			Assert.Equal (Menu.UnSelectedLangColor, Get<Image> ("EngButton").color);
			Assert.Equal ("$0", Shown ("MainMoneyT1"));
			Assert.Equal ("$0", Shown ("MainMoneyT2"));
			Assert.Equal ("unlock", Get<Image> ("Levels1").sprite.name);
			Assert.Equal (Menu.LevelTextColor1, Caption ("Levels1").color);
			Assert.Equal ("lock", Get<Image> ("Levels2").sprite.name);
			Assert.Equal (Menu.LevelTextColor2, Caption ("Levels2").color);
			Assert.Equal ("0", Shown ("CompletedMissionsT"));
			// The invariant culture maps to Unknown, yet the second pass must still show French,
			// so the first choice has to be kept rather than read again.
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			// Leaving level 1 with Escape finishes nothing, so the second pass still expects no
			// completed missions and level 2 locked.
			Do ("click ClickLevel 1", "key Escape", "wait 0.1");
		}
		Do ("click GarageButton", "wait 1");
		Assert.Equal ("Choisi", Shown ("BuyButtonText"));
	}

	[Fact]
	public void M2_ALanguageChangesTheMenuAndTheLevels () {
		Do ("click ClickLanguage TR");
		Assert.Equal ("Garaj", Shown ("mainMenu.GarageT"));
		Assert.Equal (Menu.SelectedLangColor, Get<Image> ("TrButton").color);
		Assert.Equal (Menu.UnSelectedLangColor, Get<Image> ("EngButton").color);
		// An unknown code falls back to English.
		Do ("click ClickLanguage XX");
		Assert.Equal (Menu.SelectedLangColor, Get<Image> ("EngButton").color);
		Assert.Equal (Menu.UnSelectedLangColor, Get<Image> ("TrButton").color);
		Do ("click ClickLanguage RU", "click ClickLevel 1", "wait 0.1");
		Assert.Equal ("Пауза", Shown ("level.PausedT"));
	}

	[Fact]
	public void M3_WindowsFadeInAndOut () {
		CanvasGroup missions = Get<CanvasGroup> ("Missions"), settings = Get<CanvasGroup> ("Settings");
		Do ("click MissionsButton", "click SettingsButton");
		// With no wait the missions window is only partly faded in. After 0.5 s both windows are
		// fully shown and the bottom banner is hidden.
		Assert.InRange (missions.alpha, 0.01f, 0.5f);
		Do ("wait 0.5");
		Assert.Equal (1, missions.alpha, 3);
		Assert.Equal (1, settings.alpha, 3);
		Assert.EndsWith ("ads: banner Bottom hidden", Printed.Trim ());
		Do ("click MissionsBackButton", "click SettingsBackButton", "wait 0.5");
		Assert.False (missions.gameObject.activeInHierarchy);
		Assert.False (settings.gameObject.activeInHierarchy);
		Assert.EndsWith ("ads: banner Bottom shown", Printed.Trim ());
	}

	[Fact]
	public void M4_AnUnlockedLevelShowsAnAdAndLoads () {
		// Level 2 is locked on a fresh start, so its button neither loads the level nor shows an
		// interstitial.
		Do ("click ClickLevel 2");
		Assert.Equal (0, Scene);
		Assert.DoesNotContain ("interstitial", Printed);
		Menu.ClickLevel (1);
		Assert.True (Find ("Loading").activeInHierarchy);
		Assert.Contains ("ads: interstitial shown", Printed);
		// LoadLevel only records the scene, to be loaded at the end of the frame, so scene 1 is
		// seen only after one frame has run.
		Engine.Frame (Host.FrameLength);
		Assert.Equal (1, Scene);
	}

	[Fact]
	public void M5_TheGarageBuysAndSelectsTrucks () {
		Transform camera = Find ("Camera").transform;
		Do ("click GarageButton", "wait 1");
		Assert.Equal (Menu.CameraPositions [0].position, camera.position);
		Assert.Equal ("Selected", Shown ("BuyButtonText"));
		Do ("click DirectionButtons Right", "wait 1", "click BuySelectedButton");
		Assert.Equal (Menu.CameraPositions [1].position, camera.position);
		Assert.Equal ("Not enough money", Shown ("GarageStatus"));
		// The share reward of 500 pays exactly for the second truck and leaves $0.
		Do ("click GarageFreeMoneyButton", "click ShareFacebookButton", "wait 0.1", "click BuySelectedButton");
		Assert.Equal ("Purchased", Shown ("GarageStatus"));
		Assert.Equal ("$0", Shown ("MainMoneyT2"));
		// After 3.7 s the status is cleared, and a second click selects the bought truck.
		Do ("wait 3.7", "click BuySelectedButton");
		Assert.Equal ("", Shown ("GarageStatus"));
		Assert.Equal ("Selected", Shown ("BuyButtonText"));
		Do ("click DirectionButtons Left", "wait 1");
		Assert.Equal ("Select", Shown ("BuyButtonText"));
		Do ("click GarageBackButton", "wait 0.5");
		Assert.True (Find ("Menu").activeInHierarchy);
		Assert.False (Find ("Garage").activeInHierarchy);
		Assert.EndsWith ("ads: banner Bottom shown", Printed.Trim ());
		// Leaving mid-move and reopening the garage must bring the camera back to the first
		// position, where the button shows Selected.
		Do ("click GarageButton", "wait 1", "click DirectionButtons Right", "wait 0.1", "click GarageBackButton", "click GarageButton", "click BuySelectedButton", "wait 1");
		Assert.Equal (Menu.CameraPositions [0].position, camera.position);
		Assert.Equal ("Selected", Shown ("BuyButtonText"));
	}

	[Fact]
	public void M6_FreeMoneyPaysForOneShareAndSixVideos () {
		Do ("click FreeMoneyButton", "click GarageFreeMoneyButton", "wait 0.5");
		Assert.Equal (1, Get<CanvasGroup> ("earnMoneyMenu").alpha, 3);
		Assert.Equal (1, Get<CanvasGroup> ("GarageFreeMoneyMenu").alpha, 3);
		// Only the first share pays 500 and opens the link. The button is then in its pressed
		// colour.
		Do ("click ShareFacebookButton", "wait 0.1", "click ShareFacebookButton", "wait 0.1");
		Assert.Equal (500, Money);
		Assert.Equal (1, Count ("url: https://www.facebook.com/sharer/"));
		Assert.Equal (Menu.PressFace, Get<Image> ("FacebookButton1").color);
		// Seven clicks show only six videos, so the balance is 500 + 6 × 250 = 2000.
		for (int i = 0; i < 7; i++) Do ("click watchVideoButton", "wait 0.1");
		Assert.Equal (500 + 6 * 250, Money);
		Assert.Equal (6, Count ("ads: video shown"));
		Assert.Equal (Menu.PressWatchVideo, Get<Image> ("WatchVideoButton").color);
		Do ("click LinkGit", "click FreeMoneyBackButton", "click GarageFreeMoneyBackButton", "wait 0.5");
		Assert.Contains ("url: market://details?id=com.example.truckpark", Printed);
		Assert.False (Find ("earnMoneyMenu").activeInHierarchy);
		Assert.False (Find ("GarageFreeMoneyMenu").activeInHierarchy);
	}

	[Fact]
	public void M6_AVideoStillPaysAfterALevel () {
		Level ();
		Park ();
		// The level's 500 plus one 250 video gives the 750 that the menu must show after coming
		// back.
		Do ("click MainMenuButton", "wait 0.1", "click FreeMoneyButton", "click watchVideoButton", "wait 0.1");
		Assert.Equal (500 + 250, Money);
		Assert.Equal ("$750", Shown ("MainMoneyT1"));
		Assert.Contains ("ads: video shown", Printed);
	}

	[Fact]
	public void M7_ThePlayerIsRegisteredThenSendsTheLevelCount () {
		Do ("wait 0.05");
		// Soon after start a registration request is printed and its pref flag is saved. Returning
		// from a level sends a level update, and registration still happens only once.
		Assert.Contains ("www: \"\" action=Giris", Printed);
		Assert.Equal (1, PlayerPrefs.GetInt ("kullaniciKaydedildi"));
		Do ("click ClickLevel 1", "key Escape", "wait 0.1");
		Assert.Contains ("www: \"\" action=LevelUpdate id= Level=1", Printed);
		Assert.Equal (1, Count ("action=Giris"));
	}

	[Fact]
	public void M8_OneAdObjectLivesThroughSceneLoads () {
		ADSManager first = Get<ADSManager> ("ADS");
		Do ("click ClickLevel 1", "wait 0.1", "click PauseB open", "click MainMenuButton", "wait 0.1");
		Assert.Equal (0, Scene);
		Assert.Same (first, Engine.Objects.Single (o => o.name == "ADS").GetComponent<ADSManager> ());
		string[] ads = Printed.Split ('\n').Select (l => l.Trim ()).Where (l => l.StartsWith ("ads:")).ToArray ();
		// The printed ad lines must match this exact order across the level load, the pause and
		// the return to the menu.
		Assert.Equal (new [] { "ads: banner Bottom shown", "ads: interstitial shown", "ads: banner Bottom destroyed",
			"ads: banner Top shown", "ads: banner Top hidden", "ads: banner Top shown", "ads: interstitial shown",
			"ads: banner Top destroyed" }, ads);
	}
}
