/*
 * Sells a five-step diamond upgrade that is gated by charHandle.a instead of player level. Each
 * purchase advances count and copies the matching entries of premiumEffectGold and
 * premiumEffectExp into the premiumEffect5 multipliers on touchGold and level. Update recomputes
 * the button state and rewrites the effect, cost and name labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaItem3 : MonoBehaviour
{
    public Level level;
    public TouchGold touchGold;
    public CharHandle charHandle;
    public double[] premiumEffectGold;
    public double[] premiumEffectExp;
    public int[] cost;
    public int count;
    /// <summary>
    /// The minimum charHandle.a for each step, indexed by count while it is 0 to 4.
    /// </summary>
    public int[] minChar;
    public string[] minCharString;
    public Button myButton;
    public Text sumEffectText;
    public Text costText;
    public Text itemName;
    public Text effect;
    public Color maxLevelColor;

    void Start()
    {
        // The effect object is shown at start and is hidden by ButtonInteractable once count
        // reaches 5.
        effect.gameObject.SetActive(true);
    }

    void Update()
    {
        ButtonInteractable();
        EffectText();
    }    

    public void PurchasedItem()
    {
        if (touchGold.diamond >= cost[count])
        {
            touchGold.diamond -= cost[count];

            count++;

            // Like DiaItem2, these are absolute values for each step, so they replace the previous
            // multipliers. Both effect arrays need 6 entries.
            touchGold.premiumEffect5 = premiumEffectGold[count];
            level.premiumEffect5 = premiumEffectExp[count];
        }
    }

    public void ButtonInteractable()
    {
        if (count == 5)
        {
            myButton.interactable = false;
            myButton.GetComponent<Image>().color = maxLevelColor;
            effect.gameObject.SetActive(false);
        }
        else if (charHandle.a >= minChar[count])
        {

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
            myButton.interactable = false;
        }
    }

    void EffectText()
    {
        sumEffectText.text = "경험치 " + (((premiumEffectExp[count] - 1) * 100).ToString("F1") + "% 증가, 후원금 " + ((premiumEffectGold[count] - 1) * 100).ToString("F1") + "% 증가");

        if (count <= 4)
        {
            costText.text = cost[count].ToString();
        }
        else if (count == 5)
        {
            costText.text = "MAX";
        }

        switch (count)
        {
            case 0:
                itemName.text = "구의회 활동, 구의원 이상";
                break;

            case 1:
                itemName.text = "시의회 활동, 시의원 이상"; 
                break;

            case 2:
                itemName.text = "군수 활동, 군수 이상" ;
                break;

            case 3:
                itemName.text = "국회활동, 국회의원 이상";
                break;

            case 4:
                itemName.text = "시장 활동, 서울시장 이상"; 
                break;

            case 5:
                itemName.text = "시장 활동" ;
                break;
        }
    }
}
