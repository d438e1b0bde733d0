/*
 * Loads the saved game into the other components at startup, saves it again every 20 seconds, and
 * runs the timers behind the shop badge icons, three premium-item cooldowns and the ad-reward
 * cooldown. Gold and experience are doubles, so each is saved as several PlayerPrefs ints, and
 * every group below the top holds four decimal digits. Start reads the save, rebuilds the derived
 * multipliers in LoadItemEffect, then launches the coroutines. FixedUpdate keeps timeNow current,
 * and each cooldown coroutine recomputes its remaining seconds from timeNow and a saved start
 * second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Nas;
using GoogleMobileAds.Api;

public class NewIconHandle : MonoBehaviour {

	public DiaItem diaItem;
	/// <summary>
	/// Indexed by charHandle.b in LoadItemEffect; entries 0 to 2 are loaded and saved.
	/// </summary>
	public DiaItem2[] diaItem2;
	public DiaItem3 diaItem3;
	public Number number;
	public VoteWindowHandle vwh;
	public CharHandle charHandle;
	public TouchGold touchGold;
	public Level level;
	public TouchGoldItem[] touchGoldItem;
	public AutoGoldItem[] autoGoldItem;
	public ExpItem[] expItem;
	public VoteItem[] voteItem;
	public VoteMenu[] voteMenu;
	public Option option;
	public UnityAdsHelper unityAdshelper;
	public Text sumEffectText;
	public Image icon1;
	public Image icon2;
	public Image icon3;
	public Image icon4;
	public Image icon5;

	/// <summary>
	/// Remaining seconds of each cooldown; the matching start field holds the second it began and
	/// is the only part saved.
	/// </summary>
	public int item1CoolTime;
	public int startItem1CoolTime;
	public int item1_2CoolTime;
	public int startItem1_2CoolTime;
	public int item1_3CoolTime;
	public int startItem1_3CoolTime;
	public int ads_itemCoolTime;
	public int ads_startItemCoolTime;

	public int timeNow;

	public GameObject story1;
	private bool story = true;


	public string banner_id = "YOUR_ADMOB_BANNER_ID";
	public BannerView banner_ads;

	void Start () {

		BannerAds();
		// A saved 3 means the intro was already shown. Any other value shows the intro, writes the
		// marker and skips the whole load below, so components keep their scene values for this
		// session.
		story = PlayerPrefs.GetInt("story") != 3;
		if(story){
			story1.gameObject.SetActive(true);
			story = false;
			PlayerPrefs.SetInt("story",3);

		}else{

		level.level = PlayerPrefs.GetInt("level");

		// Powers of 10,000, one per saved group: 123456789 gold is read back from gold1 = 6789,
		// gold2 = 2345 and gold3 = 1.
		double mul5 = 10000000000000000;
		double mul4 = 1000000000000;
		double mul3 = 100000000;
		double mul2 = 10000;

		int cE1 = PlayerPrefs.GetInt("currentExp1");
		int cE2 = PlayerPrefs.GetInt("currentExp2");
		int cE3 = PlayerPrefs.GetInt("currentExp3");
		int cE4 = PlayerPrefs.GetInt("currentExp4");
		level.currentExp = cE1 + cE2*mul2 + cE3*mul3 + cE4*mul4;

		int sE1 = PlayerPrefs.GetInt("sumExp1");
		int sE2 = PlayerPrefs.GetInt("sumExp2");
		int sE3 = PlayerPrefs.GetInt("sumExp3");
		int sE4 = PlayerPrefs.GetInt("sumExp4");
		level.sumExp = sE1 + sE2*mul2 + sE3*mul3 + sE4*mul4;

		int g1 = PlayerPrefs.GetInt ("gold1");
		int g2 = PlayerPrefs.GetInt ("gold2");
		int g3 = PlayerPrefs.GetInt ("gold3");
		int g4 = PlayerPrefs.GetInt ("gold4");
		int g5 = PlayerPrefs.GetInt ("gold5");
		touchGold.gold = g1 + g2*mul2 + g3*mul3 + g4*mul4 + g5*mul5;
        
		charHandle.a = PlayerPrefs.GetInt ("charHandle.a");
		charHandle.b = PlayerPrefs.GetInt ("charHandle.b");

		// Count keys are the component's ToString text plus "Count"; for a Unity object that text
		// includes the GameObject name, so renaming an item loses its saved count. These arrays
		// need at least 10 entries, expItem 20 and diaItem2 3.
		for (int i = 0; i <= 9; i++) {
			touchGoldItem [i].count = PlayerPrefs.GetInt (touchGoldItem [i] + "Count");
			autoGoldItem [i].count = PlayerPrefs.GetInt (autoGoldItem [i] + "Count");
			voteItem [i].count = PlayerPrefs.GetInt (voteItem [i] + "Count");
		}

		for (int i = 0; i <= 19; i++) {
			expItem [i].count = PlayerPrefs.GetInt (expItem [i] + "Count");
		}
		for (int i = 0; i <= 2; i++) {
			diaItem2[i].count = PlayerPrefs.GetInt (diaItem2[i] + "Count");
		}
		diaItem3.count = PlayerPrefs.GetInt ("PremiumItem5Count");
		TimeSpan timeDifference = DateTime.UtcNow.Subtract (new DateTime (2016, 5, 1, 0, 0, 0, DateTimeKind.Utc));
		timeNow = (int)timeDifference.TotalSeconds;
        // The saved count carries the sound flag as an extra 100: a stored 103 gives volume 1 and
        // count2 3. The facebook flag below uses the same encoding, and Save writes both back the
        // same way.
        if (PlayerPrefs.GetInt("PremiumItem2Count") >= 100)
        {
            option.volume = 1;
            diaItem.count2 = PlayerPrefs.GetInt("PremiumItem2Count") - 100;
        } else if (PlayerPrefs.GetInt("PremiumItem2Count") < 100)
        {
            option.volume = 0;
            diaItem.count2 = PlayerPrefs.GetInt("PremiumItem2Count");
        }
        if(PlayerPrefs.GetInt("PremiumItem3Count") >= 100) {
            option.facebook = 1;
			diaItem.count3 = PlayerPrefs.GetInt("PremiumItem3Count") - 100;
		}else if(PlayerPrefs.GetInt("PremiumItem3Count") < 100) {
            option.facebook = 0;
			diaItem.count3 = PlayerPrefs.GetInt("PremiumItem3Count");
		}
		touchGold.diamond = PlayerPrefs.GetInt ("diamond");

		startItem1CoolTime = PlayerPrefs.GetInt ("Item1CoolTime");
		startItem1_2CoolTime = PlayerPrefs.GetInt ("Item1_2CoolTime");
		startItem1_3CoolTime = PlayerPrefs.GetInt ("Item1_3CoolTime");
		// Remaining = 60 - (timeNow - start): a cooldown started at second 1000 and read at 1030
		// has 30 left, and a negative result means it has run out.
		item1CoolTime = 60 - timeNow + startItem1CoolTime;
		item1_2CoolTime = 60 - timeNow + startItem1_2CoolTime;
		item1_3CoolTime = 60 - timeNow + startItem1_3CoolTime;

		ads_startItemCoolTime = PlayerPrefs.GetInt ("ads_ItemCoolTime");
		ads_itemCoolTime = 500 - timeNow + ads_startItemCoolTime;
		// A non-positive remainder becomes 2, so ads_ItemCoolTime waits one second and recomputes
		// from the clock before it enables the reward button.
		if (ads_itemCoolTime <= 0) {
			ads_itemCoolTime = 2;
		}

		}
		// Runs after both branches; LoadItemEffect must follow the load because it uses the counts
		// as array indexes.
		charHandle.DrawItem ();
		charHandle.DrawChar (charHandle.a, charHandle.b);
		LoadItemEffect ();
		// Every cooldown coroutine starts on each launch; if its saved window has already ended,
		// it skips the wait and only restores the idle state.
		StartCoroutine (AutoSave ());
		StartCoroutine (NewIcon ());
		StartCoroutine (Item1CoolTime ());
		StartCoroutine (Item1_2CoolTime ());
		StartCoroutine (Item1_3CoolTime ());
		StartCoroutine (ads_ItemCoolTime ());
	}

	void FixedUpdate () {
		TimeSpan timeDifference = DateTime.UtcNow.Subtract (new DateTime (2016, 5, 1, 0, 0, 0, DateTimeKind.Utc));
		timeNow = (int)timeDifference.TotalSeconds;
	}

	/// <summary>
	/// If the remaining field is not positive when the coroutine starts, it skips the wait and
	/// enables the item at once; UnityAdsHelper sets both ad fields before it calls
	/// ads_StartItemCoolTime.
	/// </summary>
	public void StartItem1CoolTime() {
		StartCoroutine (Item1CoolTime ());
	}
	public void ads_StartItemCoolTime() {
		StartCoroutine (ads_ItemCoolTime ());
	}
	public void StartItem1_2CoolTime() {
		StartCoroutine (Item1_2CoolTime ());
	}
	public void StartItem1_3CoolTime() {
		StartCoroutine (Item1_3CoolTime ());
	}
	/// <summary>
	/// Adds each item's value at its current level to the totals the components start with, so
	/// running it twice counts every item twice. Each count indexes a value table, so a count
	/// beyond that table's length throws.
	/// </summary>
	void LoadItemEffect () {
		for (int i = 0; i <= 9; i++) {
			touchGold.goldPerClick += touchGoldItem [i].clickValue [touchGoldItem [i].count];
			touchGold.goldPerSec += autoGoldItem [i].tickValue [autoGoldItem [i].count];
			voteItem [i].increaseEffect += voteItem [i].effect [voteItem [i].count];
		}

		for (int i = 0; i <= 19; i++) {
			level.gainExp += expItem [i].gainExp [expItem [i].count];
		}
		touchGold.premium1 = diaItem.effect2 [diaItem.count2];
		touchGold.premiumEffect5 = diaItem3.premiumEffectGold [diaItem3.count];
		level.premiumEffect5 = diaItem3.premiumEffectExp [diaItem3.count];
		// b == 3 selects no diaItem2 entry and leaves both multipliers at 1.
		if (charHandle.b == 3) {
			touchGold.premium2 = 1;
			level.premiumEffect = 1;
		} else {
			touchGold.premium2 = diaItem2 [charHandle.b].premiumEffectGold [diaItem2 [charHandle.b].count];
			level.premiumEffect = diaItem2 [charHandle.b].premiumEffectExp [diaItem2 [charHandle.b].count];
		}

		option.StartSettingSound ();
		option.FaceBook ();

}

	IEnumerator NewIcon () {
		while (true) {
			NewIcon1 ();
			NewIcon2 ();
			NewIcon3 ();
			NewIcon4 ();
			NewIcon5 ();
			vwh.SumEffect ();
			sumEffectText.text = "선거 지원 : 선거시 + " + number.NumberChange_2 (vwh.sumEffect) + " 명 효과";
			yield return new WaitForSeconds (3f);
		}
	}

	/// <summary>
	/// Shows the badge when at least one button in the group is interactable. ButtonInteractable is
	/// called here because Unity does not run Update on inactive items, so their button state would
	/// not be refreshed.
	/// </summary>
	void NewIcon1 () {
		int counter = 0;
		for (int i = 0; i <= 9; i++) {
			touchGoldItem [i].ButtonInteractable ();
			if (touchGoldItem [i].myButton.interactable) {
				counter++;
			}
		}
		if (counter >= 1) {
			icon1.gameObject.SetActive (true);
		} else {
			icon1.gameObject.SetActive (false);
		}
	}
	void NewIcon2 () {
		int counter = 0;
		for (int i = 0; i <= 9; i++) {
			autoGoldItem [i].ButtonInteractable ();
			if (autoGoldItem [i].myButton.interactable) {
				counter++;
			}
		}
		if (counter >= 1) {
			icon2.gameObject.SetActive (true);
		} else {
			icon2.gameObject.SetActive (false);
		}
	}
	void NewIcon3 () {
		int counter = 0;
		for (int i = 0; i <= 19; i++) {
			expItem [i].ButtonInteractable ();
			if (expItem [i].myButton.interactable) {
				counter++;
			}
		}
		if (counter >= 1) {
			icon3.gameObject.SetActive (true);
		} else {
			icon3.gameObject.SetActive (false);
		}
	}
	void NewIcon4 () {
		int counter = 0;
		for (int i= 0;i<= 9;i++) {
			voteItem [i].ButtonInteractable ();
			if (voteItem [i].myButton.interactable) {
				counter++;
			}
		}
		if (counter >= 1) {
			icon4.gameObject.SetActive (true);
		} else {
			icon4.gameObject.SetActive (false);
		}
	}
	void NewIcon5 () {
		int counter = 0;
		// Eleven entries are checked, so voteMenu needs at least 11.
		for (int i= 0;i<= 10; i++){
			voteMenu [i].ButtonInteractable ();
			if (voteMenu[i].myButton.interactable) {
				counter++;
			}
		}
		if (counter >= 1) {
			icon5.gameObject.SetActive (true);
		} else {
			icon5.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Writes every key Start reads, in the same layout and flag encodings; AutoSave,
	/// TouchGold.QuitGame and Option.FaceBookLink call it.
	/// </summary>
	public void Save() {
		PlayerPrefs.SetInt ("level", level.level);

		double mul5 = 10000000000000000;
		double mul4 = 1000000000000;
		double mul3 = 100000000;
		double mul2 = 10000;

		// Splits the value into groups from the top down: 123456789 gives cE4 = 0, cE3 = 1, cE2 =
		// 2345 and cE1 = 6789. The top group takes everything above its power and must fit in an
		// int.
		int cE4 = (int)(level.currentExp / mul4);
		int cE3 = (int)((level.currentExp - cE4 * mul4)/mul3);
		int cE2 = (int)((level.currentExp - cE4*mul4 - cE3*mul3)/mul2);
		int cE1 = (int)(level.currentExp - cE4*mul4 - cE3*mul3 - cE2*mul2);
		PlayerPrefs.SetInt("currentExp1", cE1);
		PlayerPrefs.SetInt("currentExp2", cE2);
		PlayerPrefs.SetInt("currentExp3", cE3);
		PlayerPrefs.SetInt("currentExp4", cE4);

		int sE4 = (int)(level.sumExp / mul4);
		int sE3 = (int)((level.sumExp - sE4 * mul4) / mul3);
		int sE2 = (int)((level.sumExp - sE4 * mul4 - sE3 * mul3) / mul2);
		int sE1 = (int)(level.sumExp - sE4 * mul4 - sE3 * mul3 - sE2 * mul2);
		PlayerPrefs.SetInt("sumExp1", sE1);
		PlayerPrefs.SetInt("sumExp2", sE2);
		PlayerPrefs.SetInt("sumExp3", sE3);
		PlayerPrefs.SetInt("sumExp4", sE4);
        
		int gold5 = (int)(touchGold.gold / mul5);
		int gold4 = (int)((touchGold.gold - gold5 * mul5) / mul4);
		int gold3 = (int)((touchGold.gold - gold5 * mul5 - gold4 * mul4) / mul3);
		int gold2 = (int)((touchGold.gold - gold5 * mul5 - gold4 * mul4 - gold3 * mul3) / mul2);
		int gold1 = (int)(touchGold.gold - gold5 * mul5 - gold4 * mul4 - gold3 * mul3 - gold2 * mul2);
		PlayerPrefs.SetInt("gold1", gold1);
		PlayerPrefs.SetInt("gold2", gold2);
		PlayerPrefs.SetInt("gold3", gold3);
		PlayerPrefs.SetInt("gold4", gold4);
		PlayerPrefs.SetInt("gold5", gold5);


		PlayerPrefs.Save ();

		PlayerPrefs.SetInt ("charHandle.a", charHandle.a);
		PlayerPrefs.SetInt ("charHandle.b", charHandle.b);

		for (int i = 0; i <= 9; i++) {
			PlayerPrefs.SetInt (touchGoldItem [i] + "Count", touchGoldItem [i].count);
			PlayerPrefs.SetInt (autoGoldItem [i] + "Count", autoGoldItem [i].count);
			PlayerPrefs.SetInt (voteItem [i] + "Count", voteItem [i].count);
		}
		for (int i = 0; i <= 19; i++) {
			PlayerPrefs.SetInt (expItem [i] + "Count", expItem [i].count);
		}
		for (int i = 0; i <= 2; i++) {
			PlayerPrefs.SetInt (diaItem2 [i] + "Count", diaItem2 [i].count);
		}
		PlayerPrefs.SetInt ("PremiumItem5Count", diaItem3.count);
		PlayerPrefs.SetInt ("PremiumItem2Count", diaItem.count2 + (option.volume * 100));
		if(option.facebook == 1) {
			PlayerPrefs.SetInt ("PremiumItem3Count", diaItem.count3 + 100);
		}else if(option.facebook == 0) {
			PlayerPrefs.SetInt ("PremiumItem3Count", diaItem.count3);
		}
		PlayerPrefs.SetInt ("diamond", touchGold.diamond);

		// Only start seconds are stored, and the remaining time is recomputed from the clock at
		// load, so cooldowns keep counting while the game is closed.
		PlayerPrefs.SetInt ("Item1CoolTime", startItem1CoolTime);
		PlayerPrefs.SetInt ("Item1_2CoolTime", startItem1_2CoolTime);
		PlayerPrefs.SetInt ("Item1_3CoolTime", startItem1_3CoolTime);
		PlayerPrefs.SetInt ("ads_ItemCoolTime", ads_startItemCoolTime);
		PlayerPrefs.Save ();
	}
	IEnumerator AutoSave () {
		while (true) {
			Save();
			yield return new WaitForSeconds (20f);
		}
	}

	/// <summary>
	/// Disables the item and shows its countdown, checks the clock-based remainder once a second
	/// until it reaches zero or below, then re-enables the item.
	/// </summary>
	IEnumerator Item1CoolTime () {
		diaItem.item1CoolTimeText.gameObject.SetActive (true);
		diaItem.item1Interactable = false;
		while (item1CoolTime > 0) {
			yield return new WaitForSeconds (1f);
			item1CoolTime = 60 - timeNow + startItem1CoolTime;
		}
		diaItem.item1CoolTimeText.gameObject.SetActive (false);
		diaItem.item1Interactable = true;

	}

	/// <summary>
	/// level.premiumEffect1_2 stays at 10 for the length of this cooldown and drops back to 1 when
	/// it ends; Item1_3CoolTime does the same with touchGold.premiumEffect1_3.
	/// </summary>
	IEnumerator Item1_2CoolTime () {
		diaItem.item1_2CoolTimeText.gameObject.SetActive (true);
		diaItem.item1_2Interactable = false;
		level.premiumEffect1_2 = 10;

		while (item1_2CoolTime > 0) {
			yield return new WaitForSeconds (1f);
			item1_2CoolTime = 60 - timeNow + startItem1_2CoolTime;
		}
		diaItem.item1_2CoolTimeText.gameObject.SetActive (false);
		diaItem.item1_2Interactable = true;
		level.premiumEffect1_2 = 1;

	}

	IEnumerator Item1_3CoolTime () {
		diaItem.item1_3CoolTimeText.gameObject.SetActive (true);
		diaItem.item1_3Interactable = false;
		touchGold.premiumEffect1_3 = 10;

		while (item1_3CoolTime > 0) {
			yield return new WaitForSeconds (1f);
			item1_3CoolTime = 60 - timeNow + startItem1_3CoolTime;
		}
		diaItem.item1_3CoolTimeText.gameObject.SetActive (false);
		diaItem.item1_3Interactable = true;
		touchGold.premiumEffect1_3 = 1;

	}

	/// <summary>
	/// Uses a 500-second window; UnityAdsHelper.Interactable also needs the remainder at zero or
	/// below before it enables the button.
	/// </summary>
	IEnumerator ads_ItemCoolTime () {
		unityAdshelper.ads_itemCoolTimeText.gameObject.SetActive (true);
		unityAdshelper.ads_itemInteractable = false;
		while (ads_itemCoolTime > 0) {
			yield return new WaitForSeconds (1f);
			ads_itemCoolTime = 500 - timeNow + ads_startItemCoolTime;
		}
		unityAdshelper.ads_itemCoolTimeText.gameObject.SetActive (false);
		unityAdshelper.ads_itemInteractable = true;
	}

	/// <summary>
	/// Creates and shows a top banner every time Start runs; OnDestroy destroys it.
	/// </summary>
	public void BannerAds ()
	{
		banner_ads = new BannerView (banner_id, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder ().Build ();

		banner_ads.LoadAd (request);
		banner_ads.Show ();

	}

	void OnDestroy () {
		if (banner_ads != null)
			banner_ads.Destroy ();
	}

}
