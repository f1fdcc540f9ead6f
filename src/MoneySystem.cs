/*
 * Keeps the player's balance in a static field backed by PlayerPrefs "MainMoney" and shows it on
 * two Text labels. Start loads the balance and copies the labels into static fields so that the
 * static MoneyAddRemove can update them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneySystem : MonoBehaviour {

	public static int MainMoney;
	public Text MainMoneyT1, MainMoneyT2;
	public static Text MainMoneyTS1, MainMoneyTS2;

	void Start()
	{
		MainMoney = PlayerPrefs.GetInt ("MainMoney");
		MainMoneyT1.text = "$"+MainMoney.ToString ();
		MainMoneyTS1 = MainMoneyT1;
		MainMoneyT2.text = "$"+MainMoney.ToString ();
		MainMoneyTS2 = MainMoneyT2;
	}

	/// <summary>
	/// Reads the saved total, adds Amount (negative to spend), and saves it. For example, 2000 plus
	/// -500 saves 1500, and in scene 0 the labels show "$1500".
	/// </summary>
	public static void MoneyAddRemove(int Amount)
	{
		MainMoney = PlayerPrefs.GetInt ("MainMoney");
		MainMoney += Amount;
		PlayerPrefs.SetInt ("MainMoney", MainMoney);
		if (Application.loadedLevel == 0) {
			MainMoneyTS1.text = "$"+MainMoney.ToString ();
			MainMoneyTS2.text = "$"+MainMoney.ToString ();
		}
	}
}
