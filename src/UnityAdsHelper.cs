/*
 * Runs the rewarded-video button, which is enabled only once NewIconHandle's ad cooldown reaches
 * zero and its coroutine has finished. With a connection, a press starts a new 500-second cooldown
 * and grants one diamond when the ad finishes, or at once if no ad is ready. Without a connection
 * it only shows the offline popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Nas;

public class UnityAdsHelper : MonoBehaviour
{
	public GameObject getdia;
	public Button getDiaButton;
	public TouchGold touchgold;
	public NewIconHandle nih;
	public Text ads_itemCoolTimeText;
	public bool ads_itemInteractable = true;
	public GameObject internetPopUp;

	void Update () {
		ads_itemCoolTimeText.text = nih.ads_itemCoolTime.ToString ("F0");
		Interactable ();
	}
	void Interactable () {
		if (nih.ads_itemCoolTime <= 0) {
			getDiaButton.interactable = ads_itemInteractable;
		} else {
			getDiaButton.interactable = false;
		}
	}
	public void ShowRewardedAd()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions {resultCallback = HandleShowResult};
				Advertisement.Show ("rewardedVideo", options);
			} else {
				getdia.gameObject.SetActive (true);
				touchgold.diamond = touchgold.diamond + 1;
			}
			// The cooldown starts whether or not the ad is watched to the end, and its start
			// second uses the same epoch as NewIconHandle.timeNow.
			nih.ads_itemCoolTime = 500;
			System.TimeSpan timeDifference = System.DateTime.UtcNow.Subtract (new System.DateTime (2016, 5, 1, 0, 0, 0, System.DateTimeKind.Utc));
			nih.ads_startItemCoolTime = (int)timeDifference.TotalSeconds;
			nih.ads_StartItemCoolTime ();
		} else {
			internetPopUp.gameObject.SetActive (true);
		}
	}


	/// <summary>
	/// Only a finished ad grants the diamond; skipped and failed results are only logged.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			getdia.gameObject.SetActive (true);
			touchgold.diamond = touchgold.diamond + 1;
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

}
