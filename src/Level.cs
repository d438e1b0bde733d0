/*
 * Tracks experience and level. A coroutine started in Start adds gainExp, times three multipliers,
 * to currentExp and sumExp once per second and then tries one level-up. Update redraws the
 * progress text, the level label, the slider and the per-second rate from these values.
 * premiumEffect and premiumEffect5 start at 1 and are overwritten by DiaItem2 and DiaItem3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public double currentExp;
    public double gainExp;
    public double sumExp;
    public int level;
    public Text grade;
    public Text plusExp;
    public Text progressLevelUp;
    public Text currentLevel;
    public TouchGold touchGold;
    private Slider expSlider;
    public Number number;
    public double premiumEffect = 1;
    public double premiumEffect1_2 = 1;
    public double premiumEffect5 = 1;
    public double[] needExp = new double[105];

    void Start()
    {
        expSlider = GetComponentInChildren<Slider>();

        StartCoroutine(GainExp());
    }

    void Update()
    {
        progressLevelUp.text = number.NumberChange(currentExp) + "/" + number.NumberChange(needExp[level]);
        currentLevel.text = "LV." + level;
        // The slider value is the progress ratio times 100. expSlider is assigned in Start, which
        // Unity runs before the first Update.
        expSlider.value = ((float)(currentExp / needExp[level])) * 100;
        plusExp.text = number.NumberChange(gainExp * premiumEffect * premiumEffect1_2 * premiumEffect5) + "/초";
    }

    public void LevelUp()
    {
        // At most one level is gained per tick, and the surplus carries over: with need 100 and
        // currentExp 130, the level rises and 30 remains. The 103 bound stops the level at 104,
        // the last index of needExp's 105 entries.
        if (level <= 103 && currentExp >= needExp[level])
        {
            currentExp -= needExp[level];

            level = level + 1;
        }
    }

    IEnumerator GainExp()
    {
        while (true)
        {
            sumExp += gainExp * premiumEffect * premiumEffect1_2 * premiumEffect5;
            currentExp += gainExp * premiumEffect * premiumEffect1_2 * premiumEffect5;

            LevelUp();

            yield return new WaitForSeconds(1);
        }

    }    
}
