/*
 * Sells five gold-priced upgrades to the passive experience rate. gainExp holds the total rate for
 * each tier. A purchase adds only the difference between the new tier and the old tier to
 * level.gainExp, which Level's coroutine applies every second. Update refreshes the button and
 * shows the current rate, the next cost and the next increment.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpItem : MonoBehaviour
{
    public double[] gainExp = new double[6];
    public double[] cost = new double[5];
    public int count = 0;

    public int minLevel;
    public Text interactable;
    public Text levelTxt;
    public Text gainExpTxt;
    public Text txtCost;
    public Text increaseExp;
    public Button myButton;
    public TouchGold touchGold;
    public Level level;
    public Number number;
    public Color maxLevelColor;

    void Update()
    {
        ButtonInteractable();

        levelTxt.text = "+ " + count;
        gainExpTxt.text = "Exp+ " + number.NumberChange(gainExp[count]) + "/초";

        if (count == 5)
        {
            txtCost.text = "MAX";
            increaseExp.text = "MAX";
        }
        else
        {
            txtCost.text = number.NumberChange(cost[count]) + "원";
            // Reads count + 1, so it runs only below the maximum of 5, where index 5 is gainExp's
            // last entry.
            increaseExp.text = "+" + number.NumberChange(gainExp[count + 1] - gainExp[count]) + "/초";
        }        
    }

    public void PurchasedItem()
    {
        if (touchGold.gold >= cost[count])
        {
            touchGold.gold -= cost[count];

            this.count++;

            // Adds only the step between tiers instead of overwriting. With 2 at tier 0 and 5 at
            // tier 1, level.gainExp rises by 3.
            level.gainExp += gainExp[count] - gainExp[count -1];
        }
    }

    public void ButtonInteractable()
    {
        // The button has three states: maxed at 5, unlocked once level.level reaches minLevel, and
        // otherwise locked.
        if (count == 5)
        {
            interactable.gameObject.SetActive(false);
            gainExpTxt.gameObject.SetActive(true);
            myButton.interactable = false;
            myButton.GetComponent<Image>().color = maxLevelColor;
        }
        else if (level.level >= minLevel)
        {
            interactable.gameObject.SetActive(false);
            gainExpTxt.gameObject.SetActive(true);

            if (touchGold.gold >= cost[count])
            {
                myButton.interactable = true;
            }
            else
            {
                myButton.interactable = false;
            }
        }
        else
        {
            interactable.gameObject.SetActive(true);
            gainExpTxt.gameObject.SetActive(false);
            myButton.interactable = false;
        }
    }
}
