/*
 * Holds the player's gold and diamonds, adds gold on taps and on a half-second timer, and
 * refreshes the money labels every frame. The premium multipliers set by NewIconHandle scale only
 * the automatic income here. Start also keeps the screen awake and, on Android, passes the
 * device's Android ID to Nas.Plugin.Instance.init.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Nas;

public class TouchGold : MonoBehaviour {
	public Number number;
	public NewIconHandle newIcon;
	public Text goldDisplay;
	public Text goldPlusDisplay;
	public Text gpsDisPlay;
	public Text touchGold;
	public Text diamondDisplay;
	public Image quit;
	public Level level;
	public GameObject story2;
	public Text story2Text;
	DateTime lastPlayTime;
	public int diamond;
	public double gold;
	public double goldPerSec;
	private bool screenPressed;
	public TouchGoldItem[] items;
	public GameObject touchGoldText;
	public double premium1 = 1;
	public double premium2= 1;
	public double premiumEffect1_3= 1;
	public double premiumEffect5= 1;
	public double goldPerClick = 1;

	public string _handlerName;
	void Start () {
				StartCoroutine (AutoTick ());

		// 절전모드 사용 안함
				Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (Application.platform == RuntimePlatform.Android) {
						bool cryptMode = false;
						// nas code
						AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject ca = up.GetStatic<AndroidJavaObject> ("currentActivity");
						AndroidJavaObject cr = ca.Call<AndroidJavaObject> ("getContentResolver");

						AndroidJavaClass secure = new AndroidJavaClass ("android.provider.Settings$Secure");
						string androidId = secure.CallStatic<string> ("getString", cr, "android_id");

						Nas.Plugin.Instance.init (cryptMode, androidId, _handlerName);
		}
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			quit.gameObject.SetActive (true);
		}
		// CheckFinger sets the flag. The next frame adds goldPerClick once for each touch that
		// began and re-activates the floating text. The flag is cleared inside the loop, so it
		// stays set until a frame with at least one touch.
		if (screenPressed)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					gold += goldPerClick;
					touchGold.text = "+" + number.NumberChange_2 (goldPerClick) + "원";
					touchGoldText.gameObject.SetActive(false);
					touchGoldText.gameObject.SetActive(true);
				}
				screenPressed = false;
			}
		}
		gpsDisPlay.text = number.NumberChange(goldPerSec * premium1 * premium2 * premiumEffect1_3 * premiumEffect5)+"/초";
		goldDisplay.text = number.NumberChange_2(gold) + "원";
		goldPlusDisplay.text = number.NumberChange (goldPerClick) + "/터치";
		diamondDisplay.text = diamond.ToString ();
	}

	public void CheckFinger () {
		screenPressed = true;
	}

	/// <summary>
	/// Half the per-second rate because AutoTick calls this every 0.5 seconds: goldPerSec 10 with
	/// all multipliers at 1 adds 5 per tick, or 10 per second.
	/// </summary>
	public void AutoGoldPerSec () {
		gold += goldPerSec * 0.5 * premium1 * premium2 * premiumEffect1_3 * premiumEffect5;
	}

	IEnumerator AutoTick () {
		while (true) {
			AutoGoldPerSec();
				yield return new WaitForSeconds (0.5f);
		}
	}

	public void QuitGame () {
		newIcon.Save ();
		Application.Quit ();
	}
	public void CallStory (string storyText) {
		StartCoroutine (Story (storyText));
	}
	/// <summary>
	/// Hides the popup after 5 seconds only if its text is unchanged, so a story shown later is not
	/// closed by this older coroutine.
	/// </summary>
	IEnumerator Story (string story2String) {
		story2Text.text = story2String;
		story2.gameObject.SetActive(true);
		yield return new WaitForSeconds (5f);
		if (story2Text.text == story2String) {
			story2.gameObject.SetActive (false);
		}
	}
}
