/*
 * Sells an eight-step diamond upgrade that raises both the gold and the experience multipliers.
 * Each purchase moves count forward one step. It writes premiumEffectGold[count] into
 * touchGold.premium2, which DiaItem's gold reward uses, and premiumEffectExp[count] into
 * level.premiumEffect, which Level's per-second gain uses, then redraws the character. Update
 * keeps the button and labels in step with the level gate, the diamond balance and the step
 * reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaItem2 : MonoBehaviour
{
    public Level level;
    public TouchGold touchGold;
    public CharHandle charHandle;
    public double[] premiumEffectGold;
    public double[] premiumEffectExp;
    /// <summary>
    /// Indexed by count while it is 0 to 6. The effect arrays need 8 entries, because EffectText
    /// reads index 7 at the last step.
    /// </summary>
    public int[] cost;
    public int count;
    public int minLevel;
    public int charHandle_b;
    public Button myButton;
    public Text interactable;
    public Text sumEffectText;
    public Text costText;
    public Text itemName;
    public Color maxLevelColor;

    void Update()
    {
        ButtonInteractable();
        EffectText();
    }

    public void PurchasedItem()
    {
        if(touchGold.diamond >= cost[count])
        {
            touchGold.diamond -= cost[count];

            count++;

            // The arrays hold absolute multipliers for each step, not increments, so each purchase
            // replaces the previous value.
            touchGold.premium2 = premiumEffectGold[count];
            level.premiumEffect = premiumEffectExp[count];

            // Sets the character's party before redrawing, as changeChar draws from charHandle.b.
            charHandle.b = charHandle_b;
            charHandle.changeChar();
            charHandle.DrawItem();
        }
    }

    public void ButtonInteractable()
    {
        // The button has three states: maxed at 7, unlocked once level.level reaches minLevel, and
        // otherwise locked, with the locked text shown in place of the effect summary.
        if(count == 7)
        {
            interactable.gameObject.SetActive(false);
            sumEffectText.gameObject.SetActive(true);
            myButton.interactable = false;
            myButton.GetComponent<Image>().color = maxLevelColor;
        }
        else if(level.level >= minLevel)
        {
            interactable.gameObject.SetActive(false);
            sumEffectText.gameObject.SetActive(true);

            if (touchGold.diamond >= cost[count])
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
            sumEffectText.gameObject.SetActive(false);
            myButton.interactable = false;
        }
    }

    void EffectText()
    {
        // Multipliers are shown as percent gains: 1.25 becomes 25.0 through (1.25 - 1) * 100
        // formatted to one decimal.
        sumEffectText.text = "경험치 " + (((premiumEffectExp[count] - 1) * 100).ToString("F1") + "% 증가, 후원금 " + ((premiumEffectGold[count] - 1) * 100).ToString("F1") + "% 증가");

        if (count <= 6)
        {
            costText.text = cost[count].ToString();
        }
        else if(count == 7)
        {
            costText.text = "MAX";
        }

        switch(count)
        {
            case 0:
                itemName.text = "입당";
                break;

            case 1:
                itemName.text = "당원";
                break;

            case 2:
                itemName.text = "권리 당원";
                break;

            case 3:
                itemName.text = "대의원";
                break;
                
            case 4:
                itemName.text = "지구 위원장";
                break;

            case 5:
                itemName.text = "최고 의원";
                break;

            case 6:
                itemName.text = "원내 대표";
                break;

            case 7:
                itemName.text = "당대표";
                break;
        }
    }
}
