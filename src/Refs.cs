/*
 * Holds game-wide static state, such as game over, score, pause, reward amounts and the next
 * screen, along with scene UI references reached through Instance. Awake seeds the gift preference
 * and sets Instance, and Start clears the per-run flags. next switches screens by the playNext
 * string, and checkGift sets the sG preference from gift and gStep.
 */
using UnityEngine;
using UnityEngine.UI;



public class Refs : MonoBehaviour {
	
	public static bool gameOver;
	public static int score;
	public static bool paused;
	public static int toUnlock = 100;
	public static int reward = 20;
	public static int shareReward = 10;
	public static string playNext = "";
	public static bool firstTime = true;
	public static string which = "";
	public static string url = "https://play.google.com/store/apps/details?id=com.telbetor.adventurecube";
	public static Refs Instance { get; private set; }

	public GameObject UIBackground;
	public GameObject UIButtons;
	public GameObject UIGems;
	public GameObject UILogo;
	public GameObject UIEnd;
	public GameObject UITutorial;
	public GameObject UIInGameScore;
	public GameObject UICharSelect;
	public GameObject UIPause;
	public GameObject UIPauseButton;
	public GameObject UITutorialMain;
	public GameObject charSelect;
	public GameObject additionalTiles;
	public GameObject cameraBig;
	public GameObject cameraSmall;


	void Awake ()
	{
		// GetInt returns 0 for a missing key, so a first launch, or any value of 0 or below,
		// stores 50.
		if (PlayerPrefs.GetInt ("gift") <= 0) {
			PlayerPrefs.SetInt ("gift", 50);
			PlayerPrefs.Save ();
		}


		Instance = this;

	}

	void Start ()
	{
		playNext = "";
		gameOver = false;
		score = 0;
	
	}

	/// <summary>
	/// Does nothing when playNext matches none of the three values. "play" and "playSelect" both
	/// start play: they show the tutorial, turn both highlights on, enable CubeControl and
	/// increment AdsManager.skaitliukas. "charSelect" disables CubeControl and restarts WallScale.
	/// </summary>
	public void next(){
		if(playNext == "play"){
			UITutorial.SetActive(true);
			HighLightsControl.Instance.turnLeftOn();
			HighLightsControl.Instance.turnRightOn();
			CubeControl.Instance.enabled = true;
			AdsManager.skaitliukas ++;
		}
		else if(playNext == "charSelect"){
			CubeControl.Instance.enabled = false;
			UIBackground.SetActive(false);
			WallScale.Instance.enabled = true;
			WallScale.Instance.Restart();
			
		}
		else if(playNext == "playSelect"){
			CubeControl.Instance.gameObject.SetActive(true);
			UICharSelect.SetActive(false);
			UIBackground.SetActive(true);
			UITutorial.SetActive(true);
			HighLightsControl.Instance.turnLeftOn();
			HighLightsControl.Instance.turnRightOn();
			CubeControl.Instance.enabled = true;
			AdsManager.skaitliukas ++;
		}
	}

	/// <summary>
	/// Sets sG to 1 once gift and gStep reach one of the paired thresholds: 50 with 6, 40 with 10,
	/// 30 with 13 or 20 with 16. For example, gift 40 with gStep 12 sets it, but gStep 9 does not;
	/// once sG is above 0, nothing changes.
	/// </summary>
	public void checkGift(){
		if (PlayerPrefs.GetInt ("sG") <= 0) {
			if(PlayerPrefs.GetInt("gift") == 50 && PlayerPrefs.GetInt ("gStep") >= 6){

				PlayerPrefs.SetInt ("sG",1);
				PlayerPrefs.Save();
			}
			else if(PlayerPrefs.GetInt("gift") == 40 && PlayerPrefs.GetInt ("gStep") >= 10){

				PlayerPrefs.SetInt ("sG",1);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.GetInt("gift") == 30 && PlayerPrefs.GetInt ("gStep") >= 13){

				PlayerPrefs.SetInt ("sG",1);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.GetInt("gift") == 20 && PlayerPrefs.GetInt ("gStep") >= 16){

				PlayerPrefs.SetInt ("sG",1);
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Passing true includes buttons on inactive children as well.
	/// </summary>
	public void disableButtons(GameObject UI){
		foreach (UnityEngine.UI.Button button in UI.GetComponentsInChildren<UnityEngine.UI.Button>(true)) {
						button.interactable = false;
				}

	}

	public void enableButtons(GameObject UI){
		foreach (UnityEngine.UI.Button button in UI.GetComponentsInChildren<UnityEngine.UI.Button>(true)) {
						button.interactable = true;
				}
	}
}
