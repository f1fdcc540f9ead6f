/*
 * Builds the scenes that Engine.Load calls by index: 0 is the main menu, and 1 to 30 all use the
 * same level builder, so every level has one layout. Each builder creates objects with Make and
 * its helpers, adds the game's scripts and fills their fields directly, before the engine wakes
 * them. Objects are named after the field they fill, and language labels after their path in
 * LanguageManager, so host commands can find them by name. Objects made inactive keep their
 * scripts asleep until they are activated.
 */
using UnityEngine;
using UnityEngine.UI;

/// The game's scenes as the editor would have saved them: objects named after the field that holds
/// them, every field that the scripts read filled in. Art and sound are empty named placeholders.
public static class Scenes {
	/// <summary>
	/// Corner offsets are read in pairs, index i giving (TriggerX[i], TriggerZ[i]): (-1.5, -3),
	/// (1.5, -3), (-1.5, 3), (1.5, 3). The park triggers and every truck's corners use the same
	/// offsets.
	/// </summary>
	static readonly float[] TriggerX = { -1.5f, 1.5f, -1.5f, 1.5f }, TriggerZ = { -3, -3, 3, 3 };

	public static void Register () {
		Engine.Register (0, "MainMenu", MainMenu);
		// Level indices 1 to 30 match the 30 level buttons made in MainMenu; the builder is given
		// no index.
		for (int i = 1; i <= 30; i++) Engine.Register (i, "Level" + i, Level);
	}

	static void MainMenu () {
		GameObject managers = Make ("MainMenu");
		MainMenuManager menu = managers.AddComponent<MainMenuManager> ();
		managers.AddComponent<LanguageSystem> ();
		// The LanguageManager's mainMenu object, whose Text fields are filled at the end of this
		// method.
		LanguageManager.MainMenu words = managers.AddComponent<LanguageManager> ().mainMenu;
		MoneySystem money = managers.AddComponent<MoneySystem> ();
		menu.ADS = Make ("ADS").AddComponent<ADSManager> ();
		menu.ADS.MMM = menu;

		// Window makes Menu active with alpha 1 and the other windows inactive with alpha 0, so
		// only the main menu shows at start.
		GameObject main = menu.Menu = Window ("Menu", true), missions = menu.Missions = Window ("Missions", false);
		GameObject settings = menu.Settings = Window ("Settings", false), garage = menu.Garage = Window ("Garage", false);
		GameObject earn = menu.earnMoneyMenu = Window ("earnMoneyMenu", false), garageEarn = menu.GarageFreeMoneyMenu = Window ("GarageFreeMoneyMenu", false);
		menu.Loading = Make ("Loading", null, false);

		menu.lockSprite = new Sprite { name = "lock" };
		menu.unlockSprite = new Sprite { name = "unlock" };
		menu.Levels = new GameObject [30];
		// Level i goes in Levels[i - 1], with a child Text showing i: Levels5 shows "5". Every one
		// of these children is named Text, so a lookup by that name returns only one of them.
		for (int i = 1; i <= 30; i++) {
			menu.Levels [i - 1] = Picture ("Levels" + i, missions).gameObject;
			Label ("Text", menu.Levels [i - 1]).text = i.ToString ();
		}
		menu.LevelTextColor1 = new Color (1, 1, 1);
		menu.LevelTextColor2 = new Color (0.5f, 0.5f, 0.5f);
		menu.SelectedLangColor = new Color (0, 1, 0);
		menu.UnSelectedLangColor = new Color (1, 1, 1, 0.5f);
		menu.NotPressFace = new Color (0.23f, 0.35f, 0.6f);
		menu.PressFace = new Color (0.4f, 0.4f, 0.4f);
		menu.NotPressWatchVideo = new Color (1, 0.5f, 0);
		menu.PressWatchVideo = new Color (0.5f, 0.5f, 0.5f);
		menu.PressI = new Color (0.2f, 0.2f, 0.2f);
		menu.NotPressI = new Color (0.9f, 0.9f, 0.9f);
		menu.BuyedColor = new Color (0, 0.5f, 1);
		menu.BuyColor = new Color (0, 0.8f, 0.2f);
		menu.SelectedColor = new Color (1, 0.8f, 0);

		menu.MissionsStatus = Label ("MissionsStatus", missions);
		menu.CompletedMissionsT = Label ("CompletedMissionsT", missions);
		menu.EngButton = Picture ("EngButton", settings).gameObject;
		menu.TrButton = Picture ("TrButton", settings).gameObject;
		menu.FrButton = Picture ("FrButton", settings).gameObject;
		menu.RusButton = Picture ("RusButton", settings).gameObject;

		menu.FaceMoneyAmount = 500;
		menu.VideoMoneyAmount = 250;
		menu.FacebookButton1 = Picture ("FacebookButton1", earn);
		menu.FacebookButtonI = Picture ("FacebookButtonI", earn);
		menu.WatchVideoButton = Picture ("WatchVideoButton", earn);
		menu.WatchVideoButtonI = Picture ("WatchVideoButtonI", earn);
		menu.FacebookButton2 = Picture ("FacebookButton2", garageEarn);

		menu.Camera = Make ("Camera", null, true, 0, 5, -20).transform;
		menu.CameraMoveSpeed = 20;
		menu.CameraPositions = new Transform [5];
		// Five camera positions along x at 0, 10, 20, 30 and 40 (y 3, z -8), matched by index with
		// the five prices below: index 2 is at (20, 3, -8), and its price is 2500.
		for (int i = 0; i < 5; i++) menu.CameraPositions [i] = Make ("CameraPositions" + (i + 1), null, true, i * 10, 3, -8).transform;
		menu.TrucksPrice = new [] { 0, 500, 2500, 5000, 10000 };
		menu.GarageStatus = Label ("GarageStatus", garage);
		menu.BuyButton = Picture ("BuyButton", garage);
		// The buy label is a child of the buy button, not of the garage window.
		menu.BuyButtonText = Label ("BuyButtonText", menu.BuyButton.gameObject);
		menu.PriceT = Label ("PriceT", garage);

		money.MainMoneyT1 = Label ("MainMoneyT1", main);
		money.MainMoneyT2 = Label ("MainMoneyT2", garage);

		words.MissionsCompletedT = Label ("mainMenu.MissionsCompletedT", missions);
		words.GarageT = Label ("mainMenu.GarageT", main);
		words.ShareFacebookT = Label ("mainMenu.ShareFacebookT", earn);
		words.WatchVideoT = Label ("mainMenu.WatchVideoT", earn);
		words.LanguageT = Label ("mainMenu.LanguageT", settings);
		words.PriceT = Label ("mainMenu.PriceT", garage);
		words.LoadingT = Label ("mainMenu.LoadingT", menu.Loading);
		// Labels numbers its objects from 1 in argument order: mainMenu.Back1 sits in Missions and
		// mainMenu.Back5 in GarageFreeMoneyMenu.
		words.Back = Labels ("mainMenu.Back", missions, settings, garage, earn, garageEarn);
		words.FreeMoneyT = Labels ("mainMenu.FreeMoneyT", main, garage, earn, garageEarn);
		words.MoneyT = Labels ("mainMenu.MoneyT", main, garage);
		words.MissionsT = Labels ("mainMenu.MissionsT", main, missions);
		words.SettingsT = Labels ("mainMenu.SettingsT", main, settings);
	}

	static void Level () {
		GameManager game = Make ("GameManager").AddComponent<GameManager> ();
		// The same camera script is handed to ParkArea below, so both scripts share one camera.
		game.Camera = Make ("Camera", null, true, 0, 5, -10).AddComponent<RCCCarCamera> ();
		game.PlayerUI = Make ("PlayerUI");
		game.HornButton = Make ("HornButton", game.PlayerUI).AddComponent<RCCUIController> ();
		game.Loading = Make ("Loading", null, false);
		game.Pause = Make ("Pause", null, false);

		// Children are placed relative to this object, so park trigger Triggers1 sits at world
		// (-1.5, 1, 37) and Triggers4 at (1.5, 1, 43).
		GameObject area = Make ("ParkArea", null, true, 0, 0, 40);
		ParkArea park = area.AddComponent<ParkArea> ();
		area.AddComponent<LanguageSystem> ();
		LanguageManager.Level words = area.AddComponent<LanguageManager> ().level;
		park.Earning = 500;
		park.cam = game.Camera;
		park.Arrow = Make ("Arrow", area).transform;
		park.Target = Make ("Target", area).transform;
		park.Triggers = new TriggerDetect [4];
		for (int i = 0; i < 4; i++) {
			GameObject trigger = Box ("Triggers" + (i + 1), area, TriggerX [i], 1, TriggerZ [i], new Vector3 (1, 2, 1), true);
			park.Triggers [i] = trigger.AddComponent<TriggerDetect> ();
		}
		park.PlayersPanel = Make ("PlayersPanel");
		// The finish panel starts inactive, and its labels stay hidden with it until a script
		// activates the panel.
		park.FinishPanel = Make ("FinishPanel", null, false);
		park.FinishStatus = Label ("FinishStatus", park.FinishPanel);
		park.TimeT = Label ("TimeT", park.FinishPanel);
		park.EarningsT = Label ("EarningsT", park.FinishPanel);

		words.PausedT = Label ("level.PausedT", game.Pause);
		words.RestartT = Label ("level.RestartT", game.Pause);
		words.ResumeT = Label ("level.ResumeT", game.Pause);
		words.MissionCompletedT = Label ("level.MissionCompletedT", park.FinishPanel);
		words.TimeT = Label ("level.TimeT", park.FinishPanel);
		words.EarningsT = Label ("level.EarningsT", park.FinishPanel);
		words.NextT = Label ("level.NextT", park.FinishPanel);
		words.LoadingT = Label ("level.LoadingT", game.Loading);
		words.MainMenuT = Labels ("level.MainMenuT", game.Pause, park.FinishPanel);

		// The trucks wait at the start, their trailer corners named as the park triggers.
		for (int k = 1; k <= 5; k++) {
			// Trucks start inactive, so their scripts do not wake and GameObject.Find skips their
			// Triggers children, returning the park's instead.
			GameObject truck = Make ("Trucks" + k, null, false);
			game.Trucks.Add (truck);
			Make ("HornAudio", truck).AddComponent<AudioSource> ().clip = new AudioClip { name = "Horn" + k };
			for (int i = 0; i < 4; i++) Box ("Triggers" + (i + 1), truck, TriggerX [i], 1, TriggerZ [i], new Vector3 (0.5f, 0.5f, 0.5f), false);
			Make ("TargetArrow", truck).AddComponent<TargetSystem> ().parkArea = park;
		}

		// Traffic: a car on a looping route with a brake zone; the route's last child is not listed yet.
		Path path = Make ("Path").AddComponent<Path> ();
		// The four corners of a 30 by 30 square spanning x 100 to 130 and z 0 to 30, in route
		// order.
		float[,] ways = { { 100, 0 }, { 100, 30 }, { 130, 30 }, { 130, 0 } };
		for (int i = 0; i < 4; i++) {
			Transform way = Make ("Way-" + i, path.gameObject, true, ways [i, 0], 0, ways [i, 1]).transform;
			if (i < 3) path.Waypoints.Add (way);
		}
		GameObject zones = Make ("BrakeZones");
		zones.tag = "Triggers";
		zones.AddComponent<MultiScript> ().brakeZones.GizmoColor = new Color (1, 0, 0, 0.3f);
		// The brake zone at (100, 0, 15) lies halfway along the first leg, from Way-0 at z 0 to
		// Way-1 at z 30; the car starts 10 units behind Way-0, at z -10.
		Box ("Brakezone", zones, 100, 0, 15, new Vector3 (4, 4, 4), true).tag = "Brakezone";

		GameObject car = Box ("TrafficCar", null, 100, 0, -10, new Vector3 (2, 2, 4), false);
		car.AddComponent<Rigidbody> ();
		VehicleAI ai = car.AddComponent<VehicleAI> ();
		ai.path = path;
		ai.MaxSpeed = 30;
		// The centre of mass, the four wheel colliders and the four wheel transforms are all
		// children at the car's own position, since Make's offsets default to zero.
		ai.COM = Make ("COM", car).transform;
		ai.FL_WheelCollider = Make ("FL_WheelCollider", car).AddComponent<WheelCollider> ();
		ai.FR_WheelCollider = Make ("FR_WheelCollider", car).AddComponent<WheelCollider> ();
		ai.RL_WheelCollider = Make ("RL_WheelCollider", car).AddComponent<WheelCollider> ();
		ai.RR_WheelCollider = Make ("RR_WheelCollider", car).AddComponent<WheelCollider> ();
		ai.FL_Transform = Make ("FL_Transform", car).transform;
		ai.FR_Transform = Make ("FR_Transform", car).transform;
		ai.RL_Transform = Make ("RL_Transform", car).transform;
		ai.RR_Transform = Make ("RR_Transform", car).transform;

		// A lamp to be set on the floor by its recline-floor ray.
		Box ("Floor", null, 0, -1, 80, new Vector3 (10, 1, 10), false);
		// The lamp starts at x 0, z 80 like the floor, 6 units above the floor's y of -1.
		Make ("Lamp", null, true, 0, 5, 80).AddComponent<MultiScript> ().reclineFloor.direction = MultiScript.reclinefloor.Direction.rY;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, and
	/// deactivation comes last. The GameObject constructor adds the object to Engine.Objects, so it
	/// joins the scene being built.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject (name);
		if (parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		if (!active) o.SetActive (false);
		return o;
	}

	static GameObject Box (string name, GameObject parent, float x, float y, float z, Vector3 size, bool trigger) {
		GameObject o = Make (name, parent, true, x, y, z);
		o.transform.localScale = size;
		o.AddComponent<Collider> ().isTrigger = trigger;
		return o;
	}

	static GameObject Window (string name, bool open) {
		GameObject o = Make (name, null, open);
		o.AddComponent<CanvasGroup> ().alpha = open ? 1 : 0;
		return o;
	}

	static Text Label (string name, GameObject parent) { return Make (name, parent).AddComponent<Text> (); }

	static Text[] Labels (string name, params GameObject[] parents) {
		Text[] texts = new Text [parents.Length];
		for (int i = 0; i < parents.Length; i++) texts [i] = Label (name + (i + 1), parents [i]);
		return texts;
	}

	static Image Picture (string name, GameObject parent) { return Make (name, parent).AddComponent<Image> (); }
}
