using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Idle-income upgrade, the twin of TouchGoldItem for goldPerSec.
/// </summary>
public class AutoGoldItem : MonoBehaviour {
	public Number number;
	/// <summary>
	/// tickValue has 11 entries for counts 0 to 10, and cost has 10 for the buys from 0 to 9;
	/// count 10 is the cap.
	/// </summary>
	public double [] tickValue = new double[11];
	public double [] cost = new double[10];
	public TouchGold touchGold;
	public Level level;
	public int count;
	public int minLevel;
	public Text interactable;
	public Text levelTxt;
	public Text txtCost;
	public Text goldPerSec;
	public Text increaseGold;
	public Color maxLevelColor;
	public Button myButton;
	public string story2String;

	void Update () {
		ButtonInteractable ();
		levelTxt.text = "+ " + count;
		goldPerSec.text = "+" + number.NumberChange (tickValue [count]) + "원/초";
		if (count == 10) {
			txtCost.text = "MAX";
			increaseGold.text = "MAX";
		} else {
			txtCost.text = number.NumberChange(cost [count])+ "원";
			increaseGold.text = "+" + number.NumberChange(tickValue [count + 1] - tickValue [count]) + "원/초";
		}
	}
	public void PurchasedItem () {
		if (touchGold.gold >= cost [count]) {
			touchGold.gold -= cost [count];
			count ++;
			// Adds only the step difference, as TouchGoldItem does for goldPerClick.
			touchGold.goldPerSec += tickValue [count] - tickValue [count - 1];
			if(count == 1) {
				Story ();
			}
		}
	}
	public void ButtonInteractable () {
		if (count == 10) {
			interactable.gameObject.SetActive(false);
			goldPerSec.gameObject.SetActive(true);
			myButton.interactable = false;
			myButton.GetComponent<Image>().color = maxLevelColor;
		} else if (level.level >= minLevel) {
			interactable.gameObject.SetActive(false);
			goldPerSec.gameObject.SetActive(true);
			if (touchGold.gold >= cost [count]) {
				myButton.interactable = true;
			} else {
				myButton.interactable = false;
			}
		} else {
			interactable.gameObject.SetActive(true);
			goldPerSec.gameObject.SetActive(false);
			myButton.interactable = false;
		}
	}
	public void Story () {
		touchGold.CallStory (story2String);
	}
}
