using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/jobs.md, through the player's scene.</summary>
public class JobTests : Play
{
    [Fact]
    public void Job01_FirstStartShowsTheStoryAndALaterStartLoadsTheSave()
    {
        Assert.True(Shown("NewIconHandle/story1"));
        Assert.NotNull(nih.banner_ads);
        Run("tap 60", "press TouchGoldItem_0/myButton", "press Option/facebookButton", "wait 21");
        Restart(); // the save every 20 s kept the taps
        Assert.False(Shown("NewIconHandle/story1"));
        Assert.True(touchGold.gold > 40);

        charHandle.a = 4;
        nih.diaItem.count2 = 2;
        nih.startItem1CoolTime = 123;
        nih.Save();
        var saved = (level.level, level.currentExp, level.sumExp, touchGold.gold, touchGold.diamond, touchGold.goldPerClick);
        Restart();
        Assert.Equal(saved, (level.level, level.currentExp, level.sumExp, touchGold.gold, touchGold.diamond, touchGold.goldPerClick));
        Assert.Equal(2, touchGold.goldPerClick); // the bought step is applied once
        Assert.Equal(1, One<TouchGoldItem>().count);
        Assert.Equal((4, 3, 2, 1, 123), (charHandle.a, charHandle.b, nih.diaItem.count2, One<Option>().facebook, nih.startItem1CoolTime));
    }

    [Fact]
    public void Job02_ATapAddsGoldPerClick()
    {
        var gold = touchGold.gold;
        Run("tap 5");
        Assert.Equal(gold + 5, touchGold.gold);
        Assert.Equal("+1원", Text("TouchGold/touchGoldText/touchGold"));
        touchGold.goldPerClick = 123456789;
        Run("tap 1");
        Assert.Equal("+1억2345만원", Text("TouchGold/touchGoldText/touchGold"));
        Assert.Equal("1억2345만원", Text("TouchGold/goldDisplay"));
    }

    [Fact]
    public void Job03_IdleIncomeAddsHalfTheRateTimesTheMultipliersEveryHalfSecond()
    {
        (touchGold.premium1, touchGold.premium2, touchGold.premiumEffect1_3, touchGold.premiumEffect5) = (2, 3, 4, 5);
        var gold = touchGold.gold;
        Run("wait 0.9");
        Assert.Equal(gold + 0.5 * 2 * 120, touchGold.gold);
        Assert.Equal("240/초", Text("TouchGold/gpsDisPlay"));
    }

    [Fact]
    public void Job04_ExperienceLevelsUpOneLevelASecondUpTo104()
    {
        level.premiumEffect = 2;
        level.currentExp = 100;
        Run("wait 2.9");
        Assert.Equal(2, level.level);
        Assert.Equal(100 + 2 * 2 - 5 - 10, level.currentExp);
        Assert.Equal(("LV.2", "89/15", "2/초"), (Text("Level/currentLevel"), Text("Level/progressLevelUp"), Text("Level/plusExp")));
        level.level = 104;
        level.currentExp = 1e6;
        Run("wait 1");
        Assert.Equal(104, level.level);
    }

    /// <summary>Buys with plenty of gold until the item reads MAX, locked and tinted.</summary>
    void BuyToMax(string item, string costText, int buys)
    {
        touchGold.gold = 1e9;
        Frame();
        for (int n = 0; n < buys; n++) Run("press " + item + "/myButton");
        Assert.Equal("MAX", Text(item + "/" + costText));
        Assert.False(Button(item + "/myButton").interactable);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Button(item + "/myButton").GetComponent<Image>().color);
    }

    [Fact]
    public void Job05_TouchUpgrades()
    {
        touchGold.gold = 1000;
        Frame();
        Assert.True(Shown("TouchGoldItem_1/interactable")); // minLevel 1
        Assert.Contains("not interactable", Printed("press TouchGoldItem_1/myButton"));
        Assert.Equal(0, One<TouchGoldItem>().count);
        Run("press TouchGoldItem_0/myButton");
        Assert.Equal((990, 2), (touchGold.gold, touchGold.goldPerClick));
        Assert.Equal("유세 강화 1", Text("TouchGold/story2/story2Text"));
        Run("wait 5.1");
        Assert.False(Shown("TouchGold/story2"));
        BuyToMax("TouchGoldItem_0", "txtCost", 9);
        Assert.Equal(1 + 10, touchGold.goldPerClick);
    }

    [Fact]
    public void Job06_IdleUpgrades()
    {
        touchGold.gold = 1000;
        Frame();
        Assert.True(Shown("AutoGoldItem_1/interactable"));
        Run("press AutoGoldItem_0/myButton");
        Assert.Equal((980, 4), (touchGold.gold, touchGold.goldPerSec));
        Assert.Equal("후원 강화 1", Text("TouchGold/story2/story2Text"));
        Run("wait 0.9");
        Assert.Equal(980 + 2, touchGold.gold);
        BuyToMax("AutoGoldItem_0", "txtCost", 9);
        Assert.Equal(2 + 20, touchGold.goldPerSec);
    }

    [Fact]
    public void Job07_ExperienceUpgrades()
    {
        touchGold.gold = 1000;
        Frame();
        Assert.True(Shown("ExpItem_1/interactable"));
        Run("press ExpItem_0/myButton");
        Assert.Equal((990, 2), (touchGold.gold, level.gainExp));
        BuyToMax("ExpItem_0", "txtCost", 4);
        Assert.Equal(1 + 5, level.gainExp);
    }

    [Fact]
    public void Job08_ElectionSupportItems()
    {
        touchGold.gold = 1000;
        Frame();
        var item = One<VoteItem>();
        Assert.True(Shown("VoteItem_1/interactable"));
        Assert.False(Shown("CharHandle/item_0"));
        Run("press VoteItem_0/myButton");
        Assert.Equal((970, 10), (touchGold.gold, item.increaseEffect));
        Assert.True(Shown("CharHandle/item_0"));
        Assert.False(Shown("CharHandle/item_1"));
        BuyToMax("VoteItem_0", "costText", 9);
        Assert.Equal(100, item.increaseEffect);
    }

    [Fact]
    public void Job09_BadgesShowWhileATabHasAUsableButton()
    {
        string[] icons = { "icon1", "icon2", "icon3", "icon4", "icon5" };
        touchGold.gold = 0;
        touchGold.goldPerSec = 0;
        Run("wait 3");
        Assert.All(icons, icon => Assert.False(Shown("NewIconHandle/" + icon)));
        touchGold.gold = 1000;
        Frame();
        Run("press VoteItem_0/myButton", "wait 3");
        Assert.All(icons, icon => Assert.True(Shown("NewIconHandle/" + icon)));
        Assert.Equal("선거 지원 : 선거시 + 10 명 효과", Text("NewIconHandle/sumEffectText"));
    }
}
