/*
 * Runs a parking level. It bobs an arrow marker, counts elapsed time, and once the player's
 * vehicle is within 40 units it checks four trigger zones every frame. When all four report
 * isDetect in the same frame, the mission completes once: the next level is unlocked, time is
 * paused, the finish panel is shown, and Earning is paid only the first time this level is
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkArea : MonoBehaviour {

	public int Earning;
	public Transform Arrow;
	Transform Player;
	public TriggerDetect[] Triggers;
	public RCCCarCamera cam;
	public Transform Target;
	public Text TimeT, EarningsT;
	float time;
	bool isFinish;
	public GameObject FinishPanel, PlayersPanel;
	public Text FinishStatus;
	LanguageSystem languageSystem;

	private void Awake()
	{
		languageSystem = gameObject.GetComponent<LanguageSystem>();
	}

	void Start()
	{
		arrowRising = true;
		if (ADSManager.instance) {
			ADSManager.instance.GetComponent<ADSManager> ().CreateInterstital ();
		}
	}

	void Update () {
		ArrowAnimation ();
		if (!isFinish) {
			time += Time.deltaTime;
		}
		if (Player) {
			float distance =  Vector3.Distance(Player.position, this.transform.position);
			if (distance < 40f) {
				DetectTrailer ();
			}
		}else if(cam.playerCar){
			// The player is taken from the camera's playerCar once that is set, and distance
			// checks start on a later frame.
			Player = cam.playerCar;
		}
	}

	bool arrowFalling, arrowRising;

	void ArrowAnimation()
	{
		if (arrowRising) {
			// Each frame the arrow moves about 5*Time.deltaTime*1.35 toward a point 5 higher,
			// roughly 0.11 at 60 fps. It rises to y 4, then falls to -0.15, and the two flags swap
			// at each end.
			if (Arrow.transform.position.y < 4f) {
				Arrow.transform.position = new Vector3 (
					Arrow.transform.position.x,
					Mathf.Lerp (Arrow.transform.position.y, Arrow.transform.position.y + 5f, Time.deltaTime * 1.35f),
					Arrow.transform.position.z);
			} else {
				arrowRising = false;
				arrowFalling = true;
			}
		}

		if (arrowFalling) {
			if (Arrow.transform.position.y > -0.15f) {
				Arrow.transform.position = new Vector3 (
					Arrow.transform.position.x,
					Mathf.Lerp (Arrow.transform.position.y, Arrow.transform.position.y - 5f, Time.deltaTime * 1.35f),
					Arrow.transform.position.z);
			} else {
				arrowFalling = false;
				arrowRising = true;
			}
		}
	}

	bool trailerParked;
	void DetectTrailer()
	{
		if (!trailerParked) {
			// Triggers must hold at least four entries, and only the first four are checked.
			if (Triggers [0].isDetect && Triggers [1].isDetect && Triggers [2].isDetect && Triggers [3].isDetect) {
				isFinish = true;
				MissionCompleted ();
				trailerParked = true;
			}
		}
	}

	void MissionCompleted()
	{
		if (ADSManager.instance) {
			ADSManager.instance.GetComponent<ADSManager> ().ShowInterstital ();
		}
		// Scene numbers match level numbers, as ClickLevel in the menu shows, so finishing scene 3
		// unlocks "Level4".
		PlayerPrefs.SetInt ("Level" + (Application.loadedLevel + 1), 1);
		// The "LevelNfinish" key marks a level as already paid. A repeat finish shows a message
		// and $0 and pays nothing.
		if (PlayerPrefs.GetInt ("Level" + Application.loadedLevel + "finish") == 1) {
			FinishStatus.text = languageSystem.takeData ("YOU_CANT_EARN_MONEY_FROM");
			Earning = 0;
			// Setting timeScale to 0 freezes the game and stops the timer.
			Time.timeScale = 0;
			PlayersPanel.SetActive (false);
			FinishPanel.SetActive (true);
			TimeT.text = ((int)time).ToString ();
			EarningsT.text = "$" + Earning;
		} else {
			FinishStatus.text = string.Empty;
			Time.timeScale = 0;
			PlayersPanel.SetActive (false);
			FinishPanel.SetActive (true);
			TimeT.text = ((int)time).ToString ();
			EarningsT.text = "$" + Earning;
			MoneySystem.MoneyAddRemove (Earning);
			PlayerPrefs.SetInt ("Level" + Application.loadedLevel + "finish", 1);
		}
	}
}
