/*
 * Level scenes are tested end to end: each test loads level 1 from the menu, drives it with typed
 * commands, and checks the truck, horn, pause panel, finish panel, traffic car and editor helpers.
 * Results are read from objects, prefs, the time scale and printed lines. Menu steps taken before
 * Level set what the level must show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	[Fact]
	public void L1_TheChosenTruckDrivesTheLevel () {
		// Browses to the second truck, takes the share reward, buys the truck and selects it with
		// a second click on the same button, and picks Turkish. The level must then use that truck
		// and the translated text.
		Do ("click GarageButton", "wait 1", "click DirectionButtons Right", "wait 1", "click GarageFreeMoneyButton",
			"click ShareFacebookButton", "wait 0.1", "click BuySelectedButton", "click BuySelectedButton", "click ClickLanguage TR");
		Level ();
		GameManager game = Get<GameManager> ("GameManager");
		GameObject truck = Find ("Trucks2");
		Assert.True (truck.activeInHierarchy);
		Assert.False (Find ("Trucks1").activeInHierarchy);
		Assert.Same (truck.transform, game.Camera.playerCar);
		Assert.Same (truck.GetComponentInChildren<AudioSource> (), game.HornAudioSorce);
		Assert.Equal ("Duraklatıldı", Shown ("level.PausedT"));
	}

	[Fact]
	public void L2_TheHornPlaysWhilePressedAndFadesOut () {
		Level ();
		AudioSource horn = Get<GameManager> ("GameManager").HornAudioSorce;
		// Holding the button keeps the horn looping at full volume. After release it fades: 0.05 s
		// later the clamped volume is strictly between its ends, and 0.3 s after that the horn has
		// stopped with its volume back at 1.
		Do ("set HornButton pressing true", "wait 0.1");
		Assert.True (horn.isPlaying);
		Assert.True (horn.loop);
		Assert.Equal (1, horn.volume);
		Do ("set HornButton pressing false", "wait 0.05");
		Assert.True (horn.isPlaying);
		Assert.InRange (horn.volume, 0.01f, 0.99f);
		Do ("wait 0.3");
		Assert.False (horn.isPlaying);
		Assert.Equal (1, horn.volume);
	}

	[Fact]
	public void L3_PauseStopsTimeThenResumesRestartsOrLeaves () {
		Level ();
		Do ("click PauseB open");
		// Pausing freezes time with a scale of 0, and a top banner is the last printed line.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Find ("Pause").activeInHierarchy);
		Assert.False (Find ("PlayerUI").activeInHierarchy);
		Assert.EndsWith ("ads: banner Top shown", Printed.Trim ());
		Do ("click PauseB resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Find ("Pause").activeInHierarchy);
		Assert.True (Find ("PlayerUI").activeInHierarchy);
		GameManager before = Get<GameManager> ("GameManager");
		Do ("click PauseB restart");
		Assert.Equal (1, Scene);
		// Restarting reloads scene 1, and the old manager must compare as false once its scene is
		// gone.
		Assert.False (before);
		Do ("click PauseB open", "click PauseB menu");
		Assert.Equal (0, Scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void L4_TheBackKeyLoadsTheMenu () {
		Level ();
		// Escape while paused goes to the menu scene and restores the time scale.
		Do ("click PauseB open", "key Escape", "wait 0.05");
		Assert.Equal (0, Scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void L5_ParkingTheTrailerFinishesTheLevel () {
		Level ();
		Do ("wait 1");
		Transform arrow = Find ("TargetArrow").transform;
		Assert.True (Vector3.Angle (arrow.forward, Find ("Target").transform.position - arrow.position) < 0.5f);
		Park ();
		Assert.True (Find ("FinishPanel").activeInHierarchy);
		Assert.False (Find ("PlayersPanel").activeInHierarchy);
		Assert.Equal (0, Time.timeScale);
		// A first finish stops time, pays $500 into MainMoney and marks Level2 with 1 in the
		// prefs.
		Assert.Equal ("1", Shown ("TimeT"));
		Assert.Equal ("$500", Shown ("EarningsT"));
		Assert.Equal (500, Money);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2"));
	}

	[Fact]
	public void L5_TheArrowOverTheParkAreaBobs () {
		Level ();
		Transform arrow = Find ("Arrow").transform;
		// 120 samples taken 0.02 s apart cover 2.4 s. The arrow must reach a height of at least 4,
		// end below its peak and never drop under -0.3, so it goes up and down rather than rising
		// once.
		float[] heights = new float [120];
		for (int i = 0; i < heights.Length; i++) {
			Do ("wait 0.02");
			heights [i] = arrow.position.y;
		}
		Assert.True (heights.Max () >= 4);
		Assert.True (heights.Last () < heights.Max ());
		Assert.True (heights.Min () >= -0.3f);
	}

	[Fact]
	public void L6_TheFinishPanelGoesOnOrBackToTheMenu () {
		Level ();
		Park ();
		Do ("click NextButton");
		Assert.Equal (2, Scene);
		Assert.Equal (1, Time.timeScale);
		Do ("wait 0.1");
		Park ();
		Do ("click MainMenuButton");
		Assert.Equal (0, Scene);
	}

	[Fact]
	public void L7_ATrafficCarFollowsItsRoute () {
		Level ();
		VehicleAI car = Get<VehicleAI> ("TrafficCar");
		WheelCollider front = Get<WheelCollider> ("FL_WheelCollider"), rear = Get<WheelCollider> ("RL_WheelCollider");
		// Each move puts the car beside its route, so the sign of the front steer angle shows the
		// side it turns toward.
		Assert.Equal ("Way-0", car.TargetPath.name);
		Assert.Equal (2500, rear.motorTorque);
		Do ("move TrafficCar 95 0 -10", "wait 0.1");
		Assert.True (front.steerAngle > 0);
		Do ("move TrafficCar 100 0 -3", "wait 0.05");
		Assert.Equal ("Way-1", car.TargetPath.name);
		Do ("move TrafficCar 97 0 10", "wait 0.2");
		Assert.True (front.steerAngle < 0);
		Do ("move TrafficCar 103 0 10", "wait 0.2");
		Assert.True (front.steerAngle > 0);
		Do ("move TrafficCar 100 0 8", "wait 0.05");
		Assert.Equal (-2500, rear.motorTorque);
		Do ("move TrafficCar 98.5 0 8", "set TrafficCar velocity 0,0,5", "wait 0.2");
		Assert.True (front.steerAngle < 0);
		Do ("set TrafficCar velocity 0,0,20", "wait 0.05");
		Assert.Equal (5000, rear.brakeTorque);
		Assert.Equal (0, rear.motorTorque);
		Do ("set TrafficCar velocity 0,0,0", "move TrafficCar 100 0 27", "wait 0.05", "move TrafficCar 130 0 27", "wait 0.05");
		// Moving past (130, 0, 27) wraps the target back to Way-0.
		Assert.Equal ("Way-0", car.TargetPath.name);
	}

	[Fact]
	public void E1_ThePathHelperListsRenamesAndReverses () {
		Level ();
		Path path = Get<Path> ("Path");
		// Each flag set on Path acts after a short wait. Renaming after the reverse numbers the
		// waypoints by their new order, so the former Way-3 at x 130 becomes Way-0.
		Do ("set Path DrawAndRefreshList true", "wait 0.05");
		Assert.Equal (new [] { "Way-0", "Way-1", "Way-2", "Way-3" }, path.Waypoints.Select (w => w.name));
		Do ("set Path reverse true", "wait 0.05");
		Assert.Equal (new [] { "Way-3", "Way-2", "Way-1", "Way-0" }, path.Waypoints.Select (w => w.name));
		Do ("set Path CorrectWayNames true", "wait 0.05");
		Assert.Equal (new [] { "Way-0", "Way-1", "Way-2", "Way-3" }, path.Waypoints.Select (w => w.name));
		Assert.Equal (130, path.Waypoints [0].position.x);
	}

	[Fact]
	public void E2_MultiScriptWipesPrefsShowsZonesAndSetsObjectsOnTheFloor () {
		Level ();
		Do ("set Lamp brakeZones.Show true", "set BrakeZones brakeZones.Show true", "set Lamp reclineFloor.isStart true", "wait 0.05");
		Assert.False (Get<MultiScript> ("Lamp").brakeZones.Show);
		Assert.True (Get<MultiScript> ("BrakeZones").brakeZones.Show);
		Assert.Equal (new Vector3 (0, -0.4f, 80), Find ("Lamp").transform.position);
		Do ("set Lamp playerPrefs.DeletePrefs true", "wait 0.05");
		// Level1 reads 0 after the wipe because GetInt gives 0 for a missing key.
		Assert.Equal (0, PlayerPrefs.GetInt ("Level1"));
		Assert.Contains ("log: Deleted All Prefs.", Printed);
	}
}
