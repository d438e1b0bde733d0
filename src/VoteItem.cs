/*
 * Models one election upgrade item whose level count runs from 0 to 10. Buying spends gold from
 * touchGold, and the running bonus in increaseEffect is totalled over the items by
 * VoteWindowHandle.SumEffect. Update runs every frame: it refreshes the button through
 * ButtonInteractable, then redraws the texts from the effect and cost tables indexed by count.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoteItem : MonoBehaviour {
    public CharHandle charHandle;

    /// <summary>
    /// effect is indexed by level 0 to 10, and cost by the level being bought from, 0 to 9, so
    /// every cost lookup here is kept to count below 10.
    /// </summary>
    public double[] effect = new double[11];
    public double[] cost = new double[10]; //10레벨까지 있으며 11칸으로 나눴기 때문에dd 하나 줄임
    public TouchGold touchGold;
    public Text interactable;
    public Text costText;
    public Text levelText;
    public Text increaseEffectText;
    public Text effectText;
    public Text sumEffectText;
    public Number number;
    public Level level;
    public Color maxLevelColor;
    public Button myButton;
    public int count; //강화 레벨 표시 txt
    public int minLevel; // 강화를 위한 minLevel
    public int whatItem; //무슨 무엇을 강화하는지 구분
    public double increaseEffect; //강화 되고 증가된 선거 지원
    public double sumEffect; //전체 선거 지원

    void Update()
    {
        ButtonInteractable();        
        levelText.text = "+ " + count;
        effectText.text = "+" + number.NumberChange(effect[count]) + "명 효과";

        // At level 10 there is no cost[10] or effect[11], so both texts show a fixed marker
        // instead of indexing past the tables.
        if (count == 10)
        {
            costText.text = "MAX";
            increaseEffectText.text = "MAX";
        }
        else
        {
            costText.text = number.NumberChange(cost[count]);
            increaseEffectText.text = "+" + number.NumberChange(effect[count + 1] - effect[count]) + "명 효과";
        }
    }

    public void PurchasedItem()
    {
        if (touchGold.gold >= cost[count])
        {
            touchGold.gold -= cost[count];
            count++;
            // Adding each step's difference keeps increaseEffect equal to effect[count] minus
            // effect[0]; with effect values 0, 5 and 12, two purchases leave it at 12.
            increaseEffect += effect[count] - effect[count - 1];
            charHandle.DrawItem();
        }
    }
    /// <summary>
    /// Max level is checked before the level gate, and below minLevel the locked label replaces the
    /// effect text; affordability only matters in the middle case.
    /// </summary>
    public void ButtonInteractable()
    {
        if (count == 10)
        {
            interactable.gameObject.SetActive(false);
            effectText.gameObject.SetActive(true);
            myButton.interactable = false;
            this.myButton.GetComponent<Image>().color = maxLevelColor;
            
        }
        else if (level.level >= minLevel)
        {
            interactable.gameObject.SetActive(false);
            effectText.gameObject.SetActive(true);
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
            effectText.gameObject.SetActive(false);
            myButton.interactable = false;
        }
    }
}
