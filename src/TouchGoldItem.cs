/*
 * One shop upgrade that raises gold per tap through levels 0 to 10. clickValue holds the tap value
 * at each level and cost holds the price of moving from each level to the next. count indexes both
 * arrays, and NewIconHandle saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchGoldItem : MonoBehaviour {
	public Number number;
	public double [] clickValue = new double[11];
	public double [] cost = new double[10];
	public TouchGold touchGold;
	public Level level;
	public int count;
	public int minLevel;
	public Text interactable;
	public Text levelTxt;
	public Text txtCost;
	public Text goldPerClick;
	public Text increaseGold;
	public Color maxLevelColor;
	public Button myButton;
	public string story2String;
	
	void Update () {
		ButtonInteractable ();
		levelTxt.text = "+ " + count;
		goldPerClick.text = "+" + number.NumberChange (clickValue [count]) + "원/터치";
		if (count == 10) {
			txtCost.text = "MAX";
			increaseGold.text = "MAX";
		} else {
			txtCost.text = number.NumberChange(cost [count])+ "원";
			increaseGold.text = "+" + number.NumberChange(clickValue [count + 1] - clickValue [count]) + "원/터치";
		}
	}
	/// <summary>
	/// Adds only the gap between the new and old level's value, because goldPerClick already holds
	/// the old one: clickValue 1 then 3 adds 2. The first purchase shows the item's story text.
	/// </summary>
	public void PurchasedItem () {
		if (touchGold.gold >= cost [count]) {
			touchGold.gold -= cost [count];
			count ++;
			touchGold.goldPerClick += clickValue [count] - clickValue [count - 1];
		if(count == 1) {
				Story ();
			}
		}
	}
	/// <summary>
	/// Three states: at level 10 the button is disabled and recolored; once level.level reaches
	/// minLevel it is enabled only while gold covers the cost; otherwise the locked label shows.
	/// </summary>
	public void ButtonInteractable () {
		if (count == 10) {
			interactable.gameObject.SetActive(false);
			goldPerClick.gameObject.SetActive(true);
			myButton.interactable = false;
			myButton.GetComponent<Image>().color = maxLevelColor;
		} else if (level.level >= minLevel) {
			interactable.gameObject.SetActive(false);
			goldPerClick.gameObject.SetActive(true);
			if (touchGold.gold >= cost [count]) {
				myButton.interactable = true;
			} else {
				myButton.interactable = false;
			}
		} else {
			interactable.gameObject.SetActive(true);
			goldPerClick.gameObject.SetActive(false);
			myButton.interactable = false;
		}
	}
	public void Story () {
		touchGold.CallStory (story2String);
	}
}
