/*
 * Single game rules are tested one at a time: language lookups, garage browsing limits, which
 * truck the next-level button needs, the replay payout, where a traffic car starts on its route,
 * and how a brake zone acts on speed.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play {
	[Fact]
	public void LanguageSystemAnswersFromTheChosenLanguagesBlock () {
		LanguageSystem words = Get<LanguageSystem> ("MainMenu");
		Do ("click ClickLanguage TR");
		Assert.Equal ("Garaj", words.takeData ("GARAGE"));
		Do ("click ClickLanguage RU");
		Assert.Equal ("Гараж", words.takeData ("GARAGE"));
	}

	[Fact]
	public void LanguageBlocksHoldTheirFirstAndLastWords () {
		LanguageSystem words = Get<LanguageSystem> ("MainMenu");
		Assert.Equal ("Missions completed", words.takeData ("MISSIONS_COMPLETED"));
		// The first and last keys of each language block are checked, so a block cut short at
		// either end fails.
		Assert.Equal ("You can't earn money from a level you have finished", words.takeData ("YOU_CANT_EARN_MONEY_FROM"));
		Do ("click ClickLanguage RU");
		Assert.Equal ("Выполнено миссий", words.takeData ("MISSIONS_COMPLETED"));
		Assert.Equal ("Вы не можете заработать на пройденном уровне", words.takeData ("YOU_CANT_EARN_MONEY_FROM"));
	}

	[Fact]
	public void GarageBrowsingHoldsAtBothEnds () {
		Transform camera = Find ("Camera").transform;
		Do ("click GarageButton", "wait 1", "click DirectionButtons Left", "wait 1");
		Assert.Equal (Menu.CameraPositions [0].position, camera.position);
		Assert.Equal ("Selected", Shown ("BuyButtonText"));
		// Five steps right end at index 4 and stay there, and a price of $10000 is shown.
		for (int i = 0; i < 5; i++) Do ("click DirectionButtons Right", "wait 1");
		Assert.Equal (Menu.CameraPositions [4].position, camera.position);
		Assert.Equal ("$10000", Shown ("PriceT"));
	}

	[Theory]
	[InlineData (5, 1, 6)]
	[InlineData (6, 1, 0)]
	[InlineData (6, 2, 7)]
	[InlineData (12, 2, 0)]
	[InlineData (12, 3, 13)]
	[InlineData (20, 3, 0)]
	[InlineData (20, 4, 21)]
	[InlineData (25, 4, 0)]
	[InlineData (25, 5, 26)]
	[InlineData (30, 5, 0)]
	public void NextButtonNeedsALaterTruckAtTheEndOfATier (int level, int truck, int next) {
		// Marks the level as reached and leaves only the given truck selected. At the tier ends 6,
		// 12, 20, 25 and 30, Next stays at scene 0 unless a later truck is chosen, while level 5
		// with truck 1 goes straight to 6.
		PlayerPrefs.SetInt ("Level" + level, 1);
		PlayerPrefs.SetInt ("Truck1isSelected", 0);
		PlayerPrefs.SetInt ("Truck" + truck + "isSelected", 1);
		Do ("click ClickLevel " + level, "click NextButton");
		Assert.Equal (next, Scene);
	}

	[Fact]
	public void AReplayedLevelPaysNothing () {
		Level ();
		Park ();
		Do ("click MainMenuButton", "wait 0.1");
		Level ();
		Park ();
		// The second finish shows the message and pays $0, so the balance stays at the first 500.
		Assert.Equal ("You can't earn money from a level you have finished", Shown ("FinishStatus"));
		Assert.Equal ("$0", Shown ("EarningsT"));
		Assert.Equal (500, Money);
	}

	[Fact]
	public void ATrafficCarPastItsNearestWaypointStartsAtTheNextAndWraps () {
		// At (100, 0, 2) the car aims at Way-1 at once, and at (130, 0, 32) it wraps to Way-0.
		Do ("click ClickLevel 1", "move TrafficCar 100 0 2", "wait 0.05");
		Assert.Equal ("Way-1", Get<VehicleAI> ("TrafficCar").TargetPath.name);
		Do ("key Escape", "wait 0.05", "click ClickLevel 1", "move TrafficCar 130 0 32", "wait 0.05");
		Assert.Equal ("Way-0", Get<VehicleAI> ("TrafficCar").TargetPath.name);
	}

	[Fact]
	public void ABrakeZoneCapsTheSpeedAndPulsesTheBrakeInItsSpeedBand () {
		Level ();
		WheelCollider rear = Get<WheelCollider> ("RL_WheelCollider");
		Do ("set TrafficCar velocity 0,0,5", "move TrafficCar 100 0 15", "wait 0.05");
		// At speed 5 in the zone the brake pulses, about 1116 and then 0 half a second later. At 8
		// it brakes with 5000, and outside the zone, at 2, or after slowing from 20 to 5 it does
		// not brake.
		Assert.Equal (1116, rear.brakeTorque, 0);
		Do ("wait 0.5");
		Assert.Equal (0, rear.brakeTorque);
		Do ("set TrafficCar velocity 0,0,8", "wait 0.05");
		Assert.Equal (5000, rear.brakeTorque);
		Do ("move TrafficCar 100 0 -10", "wait 0.05");
		Assert.Equal (0, rear.brakeTorque);
		Do ("set TrafficCar velocity 0,0,2", "move TrafficCar 100 0 15", "wait 0.05");
		Assert.Equal (0, rear.brakeTorque);
		Do ("move TrafficCar 100 0 -10", "wait 0.05", "set TrafficCar velocity 0,0,20", "move TrafficCar 100 0 15", "wait 0.02", "set TrafficCar velocity 0,0,5", "wait 0.05");
		Assert.Equal (0, rear.brakeTorque);
	}
}
