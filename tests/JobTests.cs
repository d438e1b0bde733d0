/*
 * Drives the player's scene through Play's helpers to check each job end to end. Commands such as
 * taps, waits, presses and back go to the player, and the assertions then read fields of the
 * scene's components and the texts and buttons found by path. Each test begins on its own empty
 * save folder, so any state that survives a Restart comes only from saves made inside that test.
 * When a test sets fields directly, it calls Frame before pressing so that Update sees the new
 * values. Restart reloads the scene from the folder and shows what a save kept.
 */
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
        // With an empty save folder, the first start shows the story panel and creates the banner
        // ad object.
        Assert.True(Shown("NewIconHandle/story1"));
        Assert.NotNull(nih.banner_ads);
        // Waiting past 20 s lets the timed save run without an explicit Save, so Restart reloads
        // what that save wrote.
        Run("tap 60", "press TouchGoldItem_0/myButton", "press Option/facebookButton", "wait 21");
        Restart(); // the save every 20 s kept the taps
        Assert.False(Shown("NewIconHandle/story1"));
        // Sixty one-gold taps minus the 10-gold upgrade leave 50 before any idle income, so more
        // than 40 shows the taps were kept.
        Assert.True(touchGold.gold > 40);

        // These values are set directly and saved with an explicit Save, so the next Restart
        // checks the save format rather than the timer.
        charHandle.a = 4;
        nih.diaItem.count2 = 2;
        nih.startItem1CoolTime = 123;
        nih.Save();
        // Tuple equality compares every field, so a value that is lost or rounded on reload fails
        // the assert.
        var saved = (level.level, level.currentExp, level.sumExp, touchGold.gold, touchGold.diamond, touchGold.goldPerClick);
        Restart();
        Assert.Equal(saved, (level.level, level.currentExp, level.sumExp, touchGold.gold, touchGold.diamond, touchGold.goldPerClick));
        Assert.Equal(2, touchGold.goldPerClick); // the bought step is applied once
        Assert.Equal(1, One<TouchGoldItem>().count);
        // b is never assigned in this test, so its expected 3 has to come from the reloaded scene
        // with a at 4.
        Assert.Equal((4, 3, 2, 1, 123), (charHandle.a, charHandle.b, nih.diaItem.count2, One<Option>().facebook, nih.startItem1CoolTime));
    }

    [Fact]
    public void Job02_ATapAddsGoldPerClick()
    {
        var gold = touchGold.gold;
        Run("tap 5");
        // Five taps at the starting goldPerClick of 1 add exactly 5.
        Assert.Equal(gold + 5, touchGold.gold);
        Assert.Equal("+1원", Text("TouchGold/touchGoldText/touchGold"));
        // In the two-unit form, 123456789 keeps 1억 and 2345만 and drops the last 6789.
        touchGold.goldPerClick = 123456789;
        Run("tap 1");
        Assert.Equal("+1억2345만원", Text("TouchGold/touchGoldText/touchGold"));
        // Gold is about 123456794 by now, and the lower four digits drop out of the display just
        // as they do in the popup.
        Assert.Equal("1억2345만원", Text("TouchGold/goldDisplay"));
    }

    [Fact]
    public void Job03_IdleIncomeAddsHalfTheRateTimesTheMultipliersEveryHalfSecond()
    {
        (touchGold.premium1, touchGold.premium2, touchGold.premiumEffect1_3, touchGold.premiumEffect5) = (2, 3, 4, 5);
        var gold = touchGold.gold;
        Run("wait 0.9");
        // The base goldPerSec of 2 times the four multipliers, 2×3×4×5 = 120, gives 240 a second.
        // By 0.9 s only the tick at 0.5 s has run, and it adds half of that, 120.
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
        // Two one-second steps each add gainExp 1 × premiumEffect 2 and raise the level by one,
        // paying 5 and then 10. That leaves 100 + 4 − 15 = 89, shown against the next cost of 15.
        Assert.Equal(100 + 2 * 2 - 5 - 10, level.currentExp);
        Assert.Equal(("LV.2", "89/15", "2/초"), (Text("Level/currentLevel"), Text("Level/progressLevelUp"), Text("Level/plusExp")));
        level.level = 104;
        // At level 104, a million experience still adds no level.
        level.currentExp = 1e6;
        Run("wait 1");
        Assert.Equal(104, level.level);
    }

    /// <summary>Buys with plenty of gold until the item reads MAX, locked and tinted.</summary>
    void BuyToMax(string item, string costText, int buys)
    {
        // A billion gold pays for every buy, and Frame lets Update see it before the first press.
        touchGold.gold = 1e9;
        Frame();
        for (int n = 0; n < buys; n++) Run("press " + item + "/myButton");
        Assert.Equal("MAX", Text(item + "/" + costText));
        Assert.False(Button(item + "/myButton").interactable);
        // Every kind of item, once maxed, shows this same grey tint on its button.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Button(item + "/myButton").GetComponent<Image>().color);
    }

    [Fact]
    public void Job05_TouchUpgrades()
    {
        touchGold.gold = 1000;
        Frame();
        Assert.True(Shown("TouchGoldItem_1/interactable")); // minLevel 1
        // A press on a button whose interactable flag is false is printed as refused, so count
        // stays 0 and no gold is spent.
        Assert.Contains("not interactable", Printed("press TouchGoldItem_1/myButton"));
        Assert.Equal(0, One<TouchGoldItem>().count);
        Run("press TouchGoldItem_0/myButton");
        // The first touch step costs 10 and raises goldPerClick from 1 to 2.
        Assert.Equal((990, 2), (touchGold.gold, touchGold.goldPerClick));
        Assert.Equal("유세 강화 1", Text("TouchGold/story2/story2Text"));
        // A little over 5 s is enough for the purchase banner to go away.
        Run("wait 5.1");
        Assert.False(Shown("TouchGold/story2"));
        BuyToMax("TouchGoldItem_0", "txtCost", 9);
        // Ten steps in all, each adding 1 to the click rate, give 1 + 10 = 11.
        Assert.Equal(1 + 10, touchGold.goldPerClick);
    }

    [Fact]
    public void Job06_IdleUpgrades()
    {
        touchGold.gold = 1000;
        Frame();
        Assert.True(Shown("AutoGoldItem_1/interactable"));
        Run("press AutoGoldItem_0/myButton");
        // The first idle step costs 20 and raises goldPerSec from 2 to 4, so the half-second tick
        // then adds 0.5 × 4 = 2.
        Assert.Equal((980, 4), (touchGold.gold, touchGold.goldPerSec));
        Assert.Equal("후원 강화 1", Text("TouchGold/story2/story2Text"));
        Run("wait 0.9");
        Assert.Equal(980 + 2, touchGold.gold);
        BuyToMax("AutoGoldItem_0", "txtCost", 9);
        // Ten steps of 2 on top of the base 2 give 22.
        Assert.Equal(2 + 20, touchGold.goldPerSec);
    }

    [Fact]
    public void Job07_ExperienceUpgrades()
    {
        touchGold.gold = 1000;
        Frame();
        Assert.True(Shown("ExpItem_1/interactable"));
        Run("press ExpItem_0/myButton");
        // The first experience step costs 10 and raises gainExp from 1 to 2. Five steps in all
        // reach 1 + 5 = 6.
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
        // The first vote step costs 30 and sets increaseEffect to 10. Ten steps of 10 reach 100.
        Assert.Equal((970, 10), (touchGold.gold, item.increaseEffect));
        // Buying vote item 0 reveals the matching character item, while item_1 stays absent.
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
        // With no gold and no income, three seconds pass and every badge stays hidden.
        Run("wait 3");
        Assert.All(icons, icon => Assert.False(Shown("NewIconHandle/" + icon)));
        touchGold.gold = 1000;
        Frame();
        // Once a vote item is bought and three seconds pass, all five badges show, and the summary
        // line carries the 10 just bought.
        Run("press VoteItem_0/myButton", "wait 3");
        Assert.All(icons, icon => Assert.True(Shown("NewIconHandle/" + icon)));
        Assert.Equal("선거 지원 : 선거시 + 10 명 효과", Text("NewIconHandle/sumEffectText"));
    }

    [Fact]
    public void Job10_AnElectionIsWonByTappingAndLostWithout()
    {
        (touchGold.gold, touchGold.goldPerSec, level.gainExp, level.sumExp) = (2000, 0, 0, 50);
        Frame();
        // VoteMenu_1 starts locked. Later in this test, after the district 0 win, its window
        // opens.
        Assert.False(Button("VoteMenu_1/myButton").interactable);
        Run("press VoteMenu_0/myButton");
        Assert.Equal("출마 비용 100원", Text("VoteWindowHandle/VoteWindow/cost"));
        // The rival's level and supporters are shown, and the election support count starts at 0.
        Assert.Equal("LV.5\n 사전 지지자 250명\n선거지원 0명", Text("VoteWindowHandle/VoteWindow/rivalInfo"));
        Run("press VoteWindowHandle/VoteWindow/CloseButton");
        Assert.False(Shown("VoteWindowHandle/VoteWindow"));
        // Closing the window instead of accepting leaves the gold untouched.
        Assert.Equal(2000, touchGold.gold);

        Run("press VoteMenu_0/myButton", "press VoteWindowHandle/VoteWindow/okButton");
        Assert.False(Shown("VoteWindowHandle/VoteWindow"));
        // Accepting pays the 100 fee, taking 2000 to 1900, and starts the countdown at 3.
        Assert.Equal(1900, touchGold.gold);
        Assert.Equal("3", Text("MiniGameHandle/MiniGame/count"));
        // The round runs as a 4 s lead-in, then 600 taps during the round, then 1.5 s until the
        // result shows.
        Run("wait 4", "tap 600", "wait 1.5");
        Assert.Equal("승리", Text("MiniGameHandle/MiniGame/result/resultText"));
        // The win raises a to 1, gives one diamond and takes sumExp from 50 to 100.
        Assert.Equal((1, 1, 100), (charHandle.a, touchGold.diamond, level.sumExp));
        // The cost line ends with everything taken from the starting 2000 since the first window
        // opened.
        Assert.EndsWith("\n-" + (2000 - touchGold.gold), Text("MiniGameHandle/MiniGame/result/cost"));
        Run("press MiniGameHandle/MiniGame/result/CloseButton");
        Assert.False(Shown("MiniGameHandle/MiniGame"));
        Assert.Equal("완료", Text("VoteMenu_0/buttonText"));

        Run("press VoteMenu_1/myButton", "press VoteWindowHandle/VoteWindow/okButton", "wait 4");
        touchGold.gold = 0;
        Run("tap 1");
        // With gold at 0 a tap is refused, and the touch count line ends in a shortage message.
        Assert.EndsWith("자금이 부족합니다", Text("MiniGameHandle/MiniGame/touchCount"));
        Run("wait 11");
        Assert.Equal("패배", Text("MiniGameHandle/MiniGame/result/resultText"));
        // A round with no further taps ends as a loss, and a, the diamonds and sumExp stay as they
        // were after the win.
        Assert.Equal((1, 1, 100), (charHandle.a, touchGold.diamond, level.sumExp));
    }

    [Fact]
    public void Job11_DiamondTimedItemsLockTheirButtonsFor60Seconds()
    {
        (touchGold.diamond, touchGold.goldPerSec) = (6, 0);
        Frame();
        var gold = touchGold.gold;
        Run("press DiaItem/premiumButton1", "press DiaItem/premiumButton1_2", "press DiaItem/premiumButton1_3");
        // The three presses spend 4 of the 6 diamonds. Button 1 adds 2000 even with goldPerSec at
        // 0, and the other two set their effects to 10.
        Assert.Equal((gold + 2000, 2), (touchGold.gold, touchGold.diamond));
        Assert.Equal((10, 10), (level.premiumEffect1_2, touchGold.premiumEffect1_3));
        Assert.Equal("60초", Text("DiaItem/item1CoolTimeText"));
        nih.Save();
        Restart(); // within the 60 s the buttons stay locked
        Assert.False(Button("DiaItem/premiumButton1").interactable);
        Assert.False(Button("DiaItem/premiumButton1_3").interactable);
        Assert.Equal((10, 10), (level.premiumEffect1_2, touchGold.premiumEffect1_3));
        // Moving each start time back 61 s lets the 60 s cooldowns expire on the next check. That
        // check unlocks the buttons, hides the timer and returns both effects to 1.
        nih.startItem1CoolTime -= 61;
        nih.startItem1_2CoolTime -= 61;
        nih.startItem1_3CoolTime -= 61;
        Run("wait 1.1");
        Assert.True(Button("DiaItem/premiumButton1").interactable);
        Assert.False(Shown("DiaItem/item1CoolTimeText"));
        Assert.Equal((1, 1), (level.premiumEffect1_2, touchGold.premiumEffect1_3));

        // from 7 gold/s it pays 300 s of income (premiumEffect5 0: no idle income meanwhile)
        (touchGold.goldPerSec, touchGold.premium1, touchGold.premiumEffect5) = (10, 1.5, 0);
        Frame();
        // The text is 10 gold a second × premium1 1.5 × 300 s = 4500, and the press pays the
        // amount it showed.
        Assert.Equal("+ 4500원", Text("DiaItem/effect1Text"));
        gold = touchGold.gold;
        Run("press DiaItem/premiumButton1");
        Assert.Equal(gold + 4500, touchGold.gold);
    }

    [Fact]
    public void Job12_DonationStepsAndDegrees()
    {
        (touchGold.diamond, level.gainExp) = (30, 0);
        Frame();
        Run("press DiaItem/premiumButton2");
        // Each donation step costs one diamond and adds 0.01 to premium1. Twenty steps take it
        // from 1.01 to 1.2 and MAX.
        Assert.Equal((29, 1.01), (touchGold.diamond, touchGold.premium1));
        Assert.Equal("후원금 1% 증가", Text("DiaItem/effect2Text"));
        for (int n = 1; n < 20; n++) Run("press DiaItem/premiumButton2");
        Assert.Equal(("MAX", 1.2), (Text("DiaItem/cost2Text"), touchGold.premium1));
        Assert.False(Button("DiaItem/premiumButton2").interactable);

        var lv = level.level;
        Run("press DiaItem/premiumButton3", "wait 1");
        // A degree raises the level by one within the second, and currentExp ends at 0 with
        // gainExp 0.
        Assert.Equal((lv + 1, 0), (level.level, level.currentExp));
        Run("press DiaItem/premiumButton3", "press DiaItem/premiumButton3");
        Assert.Equal(("MAX", "모든 학위 이수 완료"), (Text("DiaItem/cost3Text"), Text("DiaItem/effect3Text")));
        // Of the 30 diamonds, 20 went to donations and 6 to the three degrees, leaving 4.
        Assert.Equal(30 - 20 - 6, touchGold.diamond);
    }

    [Fact]
    public void Job13_PartyRanks()
    {
        (touchGold.diamond, level.level) = (100, 2);
        Frame();
        var party = One<DiaItem2>();
        Assert.False(Button("DiaItem2_1/myButton").interactable); // from level 4
        Assert.Equal("입당", Text("DiaItem2_0/itemName"));
        Run("press DiaItem2_0/myButton");
        // The first rank costs one diamond, and both multipliers take entry 1 of the item's arrays
        // while b stays 0.
        Assert.Equal((99, party.premiumEffectGold[1], party.premiumEffectExp[1], 0), (touchGold.diamond, touchGold.premium2, level.premiumEffect, charHandle.b));
        Assert.Equal("당원", Text("DiaItem2_0/itemName"));
        for (int n = 1; n < 7; n++) Run("press DiaItem2_0/myButton");
        // Seven ranks reach the last name, and the cost reads MAX.
        Assert.Equal(("당대표", "MAX"), (Text("DiaItem2_0/itemName"), Text("DiaItem2_0/costText")));
        Assert.False(Button("DiaItem2_0/myButton").interactable);
        nih.Save();
        Restart();
        // After reload both multipliers equal entry 7 of the arrays, the last rank bought.
        Assert.Equal((party.premiumEffectGold[7], party.premiumEffectExp[7]), (touchGold.premium2, level.premiumEffect));
    }

    [Fact]
    public void Job14_OfficesNeedTheDistrictsWon()
    {
        touchGold.diamond = 100;
        Frame();
        Assert.False(Button("DiaItem3/myButton").interactable); // a 0 < minChar[0]
        charHandle.a = 1;
        Frame();
        Run("press DiaItem3/myButton");
        // The first office costs one diamond and sets both premiumEffect5 fields to 1.5.
        Assert.Equal((99, 1.5, 1.5), (touchGold.diamond, touchGold.premiumEffect5, level.premiumEffect5));
        Assert.False(Button("DiaItem3/myButton").interactable); // a 1 < minChar[1]
        charHandle.a = 9;
        Frame();
        for (int n = 1; n < 5; n++) Run("press DiaItem3/myButton");
        // With a at 9, the four further buys take the effect from 1.5 to 3.5.
        Assert.Equal(("MAX", 3.5), (Text("DiaItem3/costText"), touchGold.premiumEffect5));
    }

    [Fact]
    public void Job15_RewardedAd()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("press UnityAdsHelper/getDiaButton");
        Assert.True(Shown("UnityAdsHelper/internetPopUp"));
        Assert.Equal(0, touchGold.diamond);
        // Offline, the press only shows the popup: no diamond is given and the button stays
        // usable.
        Assert.True(Button("UnityAdsHelper/getDiaButton").interactable);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("press UnityAdsHelper/getDiaButton"); // no ad is ready
        // Even so, the press gives a diamond and starts a 500 s lockout that locks the button.
        Assert.Equal(1, touchGold.diamond);
        Assert.True(Shown("UnityAdsHelper/getdia"));
        Assert.Equal("500", Text("UnityAdsHelper/ads_itemCoolTimeText"));
        Assert.False(Button("UnityAdsHelper/getDiaButton").interactable);
        nih.Save();
        Restart();
        // After reload, the remaining time may be up to 10 s short of 500.
        Assert.InRange(nih.ads_itemCoolTime, 490, 500);
        Assert.False(Button("UnityAdsHelper/getDiaButton").interactable);
        // Each round rewinds the start past 500 s, waits for the unlock, then readies an ad with
        // that result. Only Finished adds a diamond, taking the count from 1 to 2.
        foreach (var (result, diamonds) in new[] { (ShowResult.Skipped, 1), (ShowResult.Failed, 1), (ShowResult.Finished, 2) })
        {
            nih.ads_startItemCoolTime -= 501;
            Run("wait 1.1");
            Advertisement.MakeReady(result);
            Run("press UnityAdsHelper/getDiaButton");
            Assert.Equal(diamonds, touchGold.diamond);
        }
    }

    [Fact]
    public void Job16_OfferwallPointsBecomeDiamonds()
    {
        Run("press DiaItem/Nextapps");
        Assert.Equal(0, touchGold.diamond);
        Nas.Plugin.Instance.userPoint = 7;
        Run("press DiaItem/Nextapps");
        // The offerwall points move into diamonds and the counter drops to 0, so a third press
        // adds nothing and a reload keeps 7.
        Assert.Equal((7, 0), (touchGold.diamond, Nas.Plugin.Instance.userPoint));
        Run("press DiaItem/Nextapps");
        Assert.Equal(7, touchGold.diamond);
        Restart();
        Assert.Equal(7, touchGold.diamond);
    }

    [Fact]
    public void Job17_SoundAndFacebookOptionsAreKept()
    {
        var option = One<Option>();
        Run("press Option/sound");
        // The sound press mutes every AudioSource in the scene and swaps the sound sprite.
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
        Assert.Equal("soundOff", option.sound.sprite.name);
        var printed = Printed("press Option/facebookButton", "press Option/Community", "press Option/Review");
        // Together the three presses leave 5 diamonds, and the Facebook button is gone afterwards.
        Assert.Equal(5, touchGold.diamond);
        Assert.False(Shown("Option/facebookButton"));
        Assert.Contains("OpenURL https://www.facebook.com/", printed);
        Assert.Contains("OpenURL http://community.example/", printed);
        Assert.Contains("OpenURL market://details?id=", printed);

        Restart();
        option = One<Option>();
        // After reload the volume stays 0, the muted sprite and hidden button remain, and a second
        // press restores volume 1 to every source.
        Assert.Equal((0, "soundOff", 5), (option.volume, option.sound.sprite.name, touchGold.diamond));
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
        Assert.False(Shown("Option/facebookButton"));
        Run("press Option/sound");
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(1, source.volume));
    }

    [Fact]
    public void Job18_BackShowsTheQuitDialogWhoseButtonSavesAndQuits()
    {
        Assert.False(Shown("TouchGold/quit"));
        Run("tap 30", "back");
        // Back shows the quit dialog, which did not exist before.
        Assert.True(Shown("TouchGold/quit"));
        var gold = touchGold.gold;
        Run("press TouchGold/quit/QuitGame");
        Assert.True(Application.quitRequested);
        Restart();
        // The gold at the moment of the quit press survives Restart without an explicit Save.
        Assert.Equal(gold, touchGold.gold);
    }

    [Fact]
    public void Job19_TheCharacterFollowsDistrictAndParty()
    {
        Assert.Equal("look0", charHandle.character.sprite.name);
        (touchGold.gold, charHandle.a, level.sumExp) = (1e6, 1, 200);
        // The million gold set on the line above pays for the fee and the taps of the district 1
        // race.
        Elect(1, 600);
        Assert.Equal("look1", charHandle.character.sprite.name); // a 2
        (touchGold.diamond, charHandle.a, level.level) = (10, 5, 4);
        Frame();
        // Level 4 opens rank item 1, which Job13 found locked at level 2.
        Run("press DiaItem2_1/myButton");
        Assert.Equal("look3", charHandle.character.sprite.name); // a 5, party 1
    }
}
