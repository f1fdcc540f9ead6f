/*
 * Base class for the game tests. Its constructor fixes the UI culture, captures console output and
 * starts the game. The helpers run commands and look up objects, texts, the menu, the scene and
 * the money.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// Each test starts a fresh game and plays it through the host's typed commands.
public abstract class Play : IDisposable {
	/// <summary>
	/// Collects everything printed during one test, and Dispose restores the earlier writer.
	/// </summary>
	readonly StringWriter printed = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected Play () {
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		Console.SetOut (printed);
		Host.Start ();
	}

	public void Dispose () { Console.SetOut (console); }

	protected static void Do (params string[] commands) { foreach (string c in commands) Host.Run (c); }
	protected static void Level () { Do ("click ClickLevel 1", "wait 0.1"); }
	protected static void Park () { Do ("move Trucks1 0 0 40", "wait 0.1"); }

	protected string Printed { get { return printed.ToString (); } }
	/// <summary>
	/// Counts non-overlapping occurrences: n matches split the text into n + 1 parts, so no match
	/// gives 0.
	/// </summary>
	protected int Count (string text) { return Printed.Split (text).Length - 1; }

	/// <summary>
	/// Returns the first object with that name, or null, in which case Get throws.
	/// </summary>
	protected static GameObject Find (string name) { return Engine.Objects.Find (o => o.name == name); }
	protected static T Get<T> (string name) { return Find (name).GetComponent<T> (); }
	protected static string Shown (string name) { return Get<Text> (name).text; }
	protected static MainMenuManager Menu { get { return Get<MainMenuManager> ("MainMenu"); } }
	protected static int Scene { get { return Application.loadedLevel; } }
	protected static int Money { get { return PlayerPrefs.GetInt ("MainMoney"); } }
}
