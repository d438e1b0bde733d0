/*
 * Checks the rules the jobs lean on: the two number formats, that large amounts survive a save and
 * reload, and the rewards of winning at later districts.
 */
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// The two-unit form keeps the top unit and the next four digits. The one-unit form keeps one
    /// decimal of the top unit, so 99999999 rounds to 10000.0만 rather than moving up to 억.
    /// </summary>
    [Theory]
    [InlineData(9999.4, "9999", "9999")]
    [InlineData(-5, "-5", "-5")]
    [InlineData(10000, "1만0", "1.0만")]
    [InlineData(99999999, "9999만9999", "10000.0만")]
    [InlineData(100000000, "1억0만", "1.0억")]
    [InlineData(123456789, "1억2345만", "1.2억")]
    [InlineData(1e12, "1조0억", "1.0조")]
    [InlineData(1e16, "1경0조", "1.0경")]
    [InlineData(2.5e17, "25경0조", "25.0경")]
    public void NumbersAreWrittenInKoreanUnits(double value, string twoUnits, string oneUnit)
    {
        var number = One<Number>();
        Assert.Equal((twoUnits, oneUnit), (number.NumberChange_2(value), number.NumberChange(value)));
    }

    [Fact]
    public void SaveSplitsLargeAmountsIntoChunksThatStartRebuilds()
    {
        // This value is past 2^53, so gold holds the nearest double. The assert compares against
        // that same double, so the reload must bring it back unchanged.
        touchGold.gold = 20001000200030004;
        (level.currentExp, level.sumExp) = (1234567890123, 9876543210987);
        nih.Save();
        Restart();
        Assert.Equal(20001000200030004, touchGold.gold);
        Assert.Equal((1234567890123, 9876543210987), (level.currentExp, level.sumExp));
    }

    [Fact]
    public void AFirstWinAtDistrict3GivesASecondDiamondAndTheReviewPromptAndAt11TheEnding()
    {
        (touchGold.gold, charHandle.a, level.sumExp) = (1e6, 2, 2000);
        Elect(2, 600);
        // From 0 diamonds, this one win yields 2 and raises a to 3.
        Assert.Equal((3, 2), (charHandle.a, touchGold.diamond));
        Assert.Contains("OpenURL market://", Printed("press MiniGameHandle/MiniGame/result/review"));
        Run("press MiniGameHandle/MiniGame/result/CloseButton");
        charHandle.a = 10;
        Elect(10, 600);
        // Winning district 10 brings a to 11, adds one more diamond and shows the ending object.
        Assert.Equal((11, 3), (charHandle.a, touchGold.diamond));
        Assert.True(Shown("MiniGameHandle/MiniGame/result/ending"));
    }
}
