/*
 * Writes translated strings into the UI Text fields of the current scene, using the LanguageSystem
 * component on the same object. The two serializable groups hold the references for the scene 0
 * menu and for level scenes. ChangeTexts fills only the group that matches the loaded scene,
 * looking up each key through takeData. Level scenes translate themselves in Start, but in scene 0
 * Start skips this, so the menu texts change only when ChangeTexts is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class LanguageManager : MonoBehaviour {
	private LanguageSystem languageSystem;
	[System.Serializable]
	public class MainMenu
	{
		public Text MissionsCompletedT;
		public Text GarageT;
		public Text ShareFacebookT;
		public Text WatchVideoT;
		public Text LanguageT;
		public Text PriceT;
		public Text LoadingT;
		public Text[] Back;
		public Text[] FreeMoneyT;
		public Text[] MoneyT;
		public Text[] MissionsT;
		public Text[] SettingsT;
	}
	public MainMenu mainMenu;
	[System.Serializable]
	public class Level
	{
		public Text PausedT;
		public Text RestartT;
		public Text ResumeT;
		public Text MissionCompletedT;
		public Text TimeT;
		public Text EarningsT;
		public Text NextT;
		public Text LoadingT;
		public Text[] MainMenuT;
	}
	public Level level;

	// Use this for initialization
	void Awake () {
		// LanguageSystem builds its line and language tables in its own Awake, which Unity runs
		// before any Start, so the lookups made from Start find them ready.
		languageSystem = gameObject.GetComponent<LanguageSystem>();
	}
	void Start () {
		if (Application.loadedLevel != 0) {
			ChangeTexts ();
		}
	}

	public void ChangeTexts () {
		if (Application.loadedLevel == 0) {
			// Every field of the active group must be assigned, or the assignment fails here; the
			// colon is added outside the translated text.
			mainMenu.MissionsCompletedT.text = languageSystem.takeData ("MISSIONS_COMPLETED")+" :";
			mainMenu.GarageT.text = languageSystem.takeData ("GARAGE");
			mainMenu.ShareFacebookT.text = languageSystem.takeData ("SHARE_ON_FACEBOOK");
			mainMenu.WatchVideoT.text = languageSystem.takeData ("WATCH_VIDEO");
			mainMenu.LanguageT.text = languageSystem.takeData ("LANGUAGE");
			mainMenu.PriceT.text = languageSystem.takeData ("PRICE");
			mainMenu.LoadingT.text = languageSystem.takeData ("LOADING");

			// The arrays cover labels that appear several times, such as Back buttons, and each
			// element gets the same string.
			foreach (Text text in mainMenu.Back) {
				text.text = languageSystem.takeData ("BACK");
			}
			foreach (Text text in mainMenu.FreeMoneyT) {
				text.text = languageSystem.takeData ("FREE_MONEY");
			}
			foreach (Text text in mainMenu.MoneyT) {
				text.text = languageSystem.takeData ("MONEY");
			}
			foreach (Text text in mainMenu.MissionsT) {
				text.text = languageSystem.takeData ("MISSIONS");
			}
			foreach (Text text in mainMenu.SettingsT) {
				text.text = languageSystem.takeData ("SETTINGS");
			}
		} else {
			level.PausedT.text = languageSystem.takeData ("PAUSED");
			level.RestartT.text = languageSystem.takeData ("RESTART");
			level.ResumeT.text = languageSystem.takeData ("RESUME");
			level.MissionCompletedT.text = languageSystem.takeData ("MISSION_COMPLETED");
			level.TimeT.text = languageSystem.takeData ("TIME");
			level.EarningsT.text = languageSystem.takeData ("EARNINGS");
			level.NextT.text = languageSystem.takeData ("NEXT");
			level.LoadingT.text = languageSystem.takeData ("LOADING");
			// Every main-menu button in a level gets the same MAIN_MENU string.
			foreach (Text text in level.MainMenuT) {
				text.text = languageSystem.takeData ("MAIN_MENU");
			}
		}

	}
}
