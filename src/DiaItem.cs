/*
 * Runs the diamond shop for three cooldown items, a stacking gold multiplier and a one-step
 * experience fill. Update copies nih's cooldown values into labels, sets each button's
 * interactable state and rewrites the effect and cost labels every frame. The purchase methods
 * spend touchGold.diamond and then write into shared state: touchGold.gold, touchGold.premium1,
 * the experience fields on level, or nih's cooldown fields. The tier limits for count2 (20) and
 * count3 (3) are checked in Interactable2 and Interactable3, which decide when the matching
 * buttons can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DiaItem : MonoBehaviour
{
    public Number number;
    public TouchGold touchGold;
    public Level level;
    public NewIconHandle nih;
    public Text effect1Text;
    public Text effect2Text;
    public Text effect3Text;
    public Text level2Text;
    public Text cost2Text;
    public Text cost3Text;
    public Text item1CoolTimeText;
    public Text item1_2CoolTimeText;
    public Text item1_3CoolTimeText;
    /// <summary>
    /// Indexed by count2 while it is 0 to 19, so it needs at least 20 entries.
    /// </summary>
    public int[] cost2;
    public int count2;
    /// <summary>
    /// Read after count2 is incremented, so effect2[n] is the multiplier held after n purchases.
    /// </summary>
    public double[] effect2;
    /// <summary>
    /// Indexed by count3 while it is 0 to 2.
    /// </summary>
    public int[] cost3;
    public int count3;
    public Color maxLevelColor;
    public Button premiumButton1;
    public Button premiumButton1_2;
    public Button premiumButton1_3;
    public Button premiumButton2;
    public Button premiumButton3;
    /// <summary>
    /// Interactable1 only reads this flag and combines it with the diamond check, so the flag alone
    /// cannot enable the button.
    /// </summary>
    public bool item1Interactable = true;
    public bool item1_2Interactable = true;
    public bool item1_3Interactable = true;

    // Update is called once per frame
    void Update()
    {
        // The labels are refreshed from nih every frame, so they follow its values without keeping
        // a local copy.
        item1CoolTimeText.text = nih.item1CoolTime + "초";
        item1_2CoolTimeText.text = nih.item1_2CoolTime + "초";
        item1_3CoolTimeText.text = nih.item1_3CoolTime + "초";

        // Button states are recomputed every frame from the diamond balance and the counters, so a
        // purchase or a change in income shows on the next frame.
        Interactable1();
        Interactable1_2();
        Interactable1_3();
        Interactable2();
        Interactable3();
        EffectText();
    }    

    public void PremiumItem1()
    {
        if (touchGold.diamond >= 1)
        {
            touchGold.diamond -= 1;

            // The reward is 300 seconds of income scaled by both premium multipliers, with a flat
            // 2000 below 7 per second. At goldPerSec 7 with both multipliers at 1 the reward is
            // 2100, just above the flat amount; at 10 it is 3000.
            if (touchGold.goldPerSec >= 7)
            {
                touchGold.gold += touchGold.goldPerSec * 300 * touchGold.premium1 * touchGold.premium2;
            }
            else
            {
                touchGold.gold += 2000;
            }

            nih.item1CoolTime = 60;

            // The start is stored as whole seconds since a fixed UTC epoch, and the int cast drops
            // fractions. Both cooldown fields are set before nih.StartItem1CoolTime is called.
            TimeSpan cha = DateTime.UtcNow - new DateTime(2016, 5, 1, 0, 0, 0, DateTimeKind.Utc);

            nih.startItem1CoolTime = (int)cha.TotalSeconds;

            nih.StartItem1CoolTime();
        }
    }

    /// <summary>
    /// Uses the same cooldown flow as PremiumItem1, but only the diamond balance and nih's cooldown
    /// fields change here.
    /// </summary>
    public void PremiumItem1_2()
    {
        if (touchGold.diamond >= 1)
        {
            touchGold.diamond -= 1;

            nih.item1_2CoolTime = 60;

            TimeSpan cha = DateTime.UtcNow - new DateTime(2016, 5, 1, 0, 0, 0, DateTimeKind.Utc);

            nih.startItem1_2CoolTime = (int)cha.TotalSeconds;

            nih.StartItem1_2CoolTime();
        }
    }

    /// <summary>
    /// Costs two diamonds, the same threshold Interactable1_3 checks.
    /// </summary>
    public void PremiumItem1_3()
    {
        if (touchGold.diamond >= 2)
        {
            touchGold.diamond -= 2;

            nih.item1_3CoolTime = 60;

            TimeSpan cha = DateTime.UtcNow - new DateTime(2016, 5, 1, 0, 0, 0, DateTimeKind.Utc);

            nih.startItem1_3CoolTime = (int)cha.TotalSeconds;

            nih.StartItem1_3CoolTime();
        }
    }


    public void PremiumItem2()
    {
        if (touchGold.diamond >= cost2[count2])
        {
            touchGold.diamond -= cost2[count2];

            // count2 is incremented before the lookup, so the first purchase sets premium1 to
            // effect2[1]. effect2 therefore needs one more entry than the tiers bought.
            count2++;

            touchGold.premium1 = effect2[count2];
        }
   }

    public void PremiumItem3()
    {
        // The level 103 bound is the same as Level.LevelUp's, so the filled experience can still
        // produce a level-up.
        if (level.level <= 103 && touchGold.diamond >= cost3[count3])
        {
            touchGold.diamond -= cost3[count3];

            count3++;

            // gain is exactly what is missing to the current threshold, so currentExp lands on
            // needExp[level] and Level's next one-second tick levels up. With need 500 and current
            // 320, gain is 180. sumExp gets the same amount so both totals stay in step.
            double gain = level.needExp[level.level] - level.currentExp;

            level.currentExp += gain;

            level.sumExp += gain;
        }
    }

    void Interactable1()
    {
        if (touchGold.diamond >= 1)
        {
            premiumButton1.interactable = item1Interactable;
        }
        else
        {
            premiumButton1.interactable = false;
        }
    }

    void Interactable1_2()
    {
        if (touchGold.diamond >= 1)
        {
            premiumButton1_2.interactable = item1_2Interactable;
        }
        else
        {
            premiumButton1_2.interactable = false;
        }
    }

    void Interactable1_3()
    {
        if (touchGold.diamond >= 2)
        {
            premiumButton1_3.interactable = item1_3Interactable;
        }
        else
        {
            premiumButton1_3.interactable = false;
        }
    }

    void Interactable2()
    {
        // Tiers 0 to 19 can be bought. At 20 or above the button is recolored and disabled, and
        // cost2 is not read.
        if (count2 <= 19)
        {
            if (touchGold.diamond >= cost2[count2])
            {
                premiumButton2.interactable = true;
            }
            else
            {
                premiumButton2.interactable = false;
            }
        }
        else
        {
            premiumButton2.GetComponent<Image>().color = maxLevelColor;
            premiumButton2.interactable = false;
        }
    }

    void Interactable3()
    {
        // A count3 of 3 means every tier has been bought. Below 3, the button is also disabled
        // once level passes 103, the same guard PremiumItem3 uses.
        if(count3 == 3)
        {
            premiumButton3.interactable = false;
            premiumButton3.GetComponent<Image>().color = maxLevelColor;
        }
        else if(count3< 3)
        {
            if (level.level <= 103)
            {
                if (touchGold.diamond >= cost3[count3])
                {
                    premiumButton3.interactable = true;
                }
                else
                {
                    premiumButton3.interactable = false;
                }
            }
            else
            {
                premiumButton3.interactable = false;
            }
        }
        else
        {
            premiumButton3.interactable = false;
        }
    }

    void EffectText()
    {
        // Uses the same formula as PremiumItem1, so the label shows the exact gold a purchase
        // would add. The flat branch shows the raw number without NumberChange.
        if (touchGold.goldPerSec >= 7)
        {
            effect1Text.text = "+ " +  number.NumberChange(touchGold.goldPerSec * 300 * touchGold.premium1* touchGold.premium2)  + "원";
        }
        else
        {
            effect1Text.text = "+ " + 2000;
        }

        effect2Text.text = "후원금 " + (count2) + "% 증가";

        if (count3 == 0)
        {
            effect3Text.text = "학사 학위 이수(Lv 1Up 후반사용추천)";
        }
        else if (count3 == 1)
        {
            effect3Text.text = "석사 학위 이수(Lv 1Up 후반사용추천)";
        }
        else if (count3 == 2)
        {
            effect3Text.text = "박사 학위 이수(Lv 1Up 후반사용추천)";
        }
        else
        {
            effect3Text.text = "모든 학위 이수 완료";
        }

        level2Text.text = "+ " + count2;

        // Above 20 neither branch runs, so the cost label keeps its last text. The same holds for
        // count3 above 3.
        if (count2 <= 19)
        {
            cost2Text.text = cost2[count2].ToString();
        }
        else if (count2 == 20)
        {
            cost2Text.text = "MAX";
        }

        if (count3 <= 2)
            cost3Text.text = cost3[count3].ToString();
        else if (count3 == 3)
            cost3Text.text = "MAX";
    }

    /// <summary>
    /// Saves first, because opening the offer wall can leave the app. It then reads the device's
    /// ANDROID_ID through JNI, passes it to the plugin and releases the JNI objects. This runs only
    /// on Android.
    /// </summary>
    public void Nextapps()
    {
        nih.Save();

        if (Application.platform == RuntimePlatform.Android)
        {
            using AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            using AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getContentResolver");
            using AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
            string android_id = secure.CallStatic<string>("getString", context, "android_id");

            Nas.Plugin.Instance.open(android_id);
        }
    }
}
