/*
 * Checks the results scene without playing a level: ShowResults sets the statics a level leaves
 * behind and loads scene 5 directly. The tests then read the bonus panel, the saved coins and
 * unlocked levels, the rate-us countdown, the result buttons and the rewarded video. Coins reads
 * CurrentCash with a default of 25000, so with nothing saved every bonus shows up as an offset
 * from that amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultsTests : GameTest
{
    static int Coins { get { return PlayerPrefs.GetInt("CurrentCash", 25000); } }

    /// <summary>
    /// The retry button's label is the Text on its first child.
    /// </summary>
    static string RetryLabel { get { return GameObject.Find("RetryButton").transform.GetChild(0).GetComponent<Text>().text; } }

    [Fact]
    public void AClearedLevelGivesItsBonusAddsItToTheCoinsUnlocksTheNextAndOffersIt()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        // Level 2 cleared with 10 kills, 4 headshots and 90% accuracy. Kills give 50 apiece (500)
        // and headshots 150 apiece (600), and the total adds everything: 8496 + 2399 + 500 + 600 =
        // 11995.
        ShowResults(2, 1, 10, 4, 90);
        Assert.True(Shown("BonusPanel"));
        Assert.Equal("Accuracy 90%", TextOf("AccuracyHeading"));
        Assert.Equal("8496", TextOf("Points"));
        Assert.Equal("2399", TextOf("Accuracy"));
        Assert.Equal("500", TextOf("Kills"));
        Assert.Equal("600", TextOf("Headshots"));
        Assert.Equal("11995", TextOf("Total"));
        Assert.Equal(25000 + 11995, Coins);
        // Clearing level 2 while 2 is the highest unlocked level raises it to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));

        Do("click OK_Button");
        Assert.Equal("Level Cleared", TextOf("Result"));
        Assert.True(Shown("NextLevelButton") && Shown("ReplayButton") && Shown("RateUsButton"));
        Assert.False(Shown("RetryButton") || Shown("LevelSelectionButton") || Shown("Congratulations"));
    }

    [Theory]
    [InlineData(3, "You are killed")]
    [InlineData(4, "Civilian Killed")]
    public void ALostLevelOffersRetryAndLevelChoiceWithItsReason(int possibility, string reason)
    {
        // Possibilities 3 and 4 are losses. They add no coins, and UnlockedLevels stays at its
        // default of 1.
        ShowResults(2, possibility, 3, 1, 50);
        Assert.Equal(reason, TextOf("Result"));
        Assert.True(Shown("RetryButton") && Shown("LevelSelectionButton"));
        Assert.False(Shown("NextLevelButton") || Shown("ReplayButton") || Shown("BonusPanel"));
        Assert.Equal("Retry", RetryLabel);
        Assert.Equal(25000, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels", 1));
    }

    [Fact]
    public void ClearingTheLastLevelShowsTheCongratulationsAndReplay()
    {
        // Level 25 is the last. Clearing it keeps UnlockedLevels at 25, shows Congratulations
        // instead of Next Level, and relabels the retry button Replay.
        PlayerPrefs.SetInt("UnlockedLevels", 25);
        ShowResults(25, 1, 18, 0, 100);
        Do("click OK_Button");
        Assert.True(Shown("Congratulations"));
        Assert.Equal("Replay", RetryLabel);
        Assert.False(Shown("NextLevelButton"));
        Assert.Equal(25, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Theory]
    [InlineData(2, 0, 1, 1)]
    [InlineData(1, 0, 1, 0)]
    [InlineData(0, 0, 1, 2)]
    [InlineData(2, 1, 1, 2)]
    [InlineData(2, 0, 3, 2)]
    public void TheRateUsCountdownDropsOnEachUnratedWinAndStartsAgainBelowZero(int countdown, int rated, int possibility, int after)
    {
        // Each unrated win lowers the countdown by one, for example 2 to 1. From 0 it would drop
        // below zero, so it is set back to 2. A rated game or a loss leaves it unchanged.
        PlayerPrefs.SetInt("RateUsPanalCountDown", countdown);
        PlayerPrefs.SetInt("GameRated", rated);
        ShowResults(1, possibility, 5, 0, 100);
        Assert.Equal(after, PlayerPrefs.GetInt("RateUsPanalCountDown"));
    }

    [Theory]
    [InlineData(1, 0, "RateUsPanel")]
    [InlineData(2, 0, "MainPanel")]
    [InlineData(1, 1, "MainPanel")]
    public void OkShowsRateUsOnlyWhenTheCountdownIsOutAndTheGameUnrated(int countdown, int rated, string panel)
    {
        // From countdown 1 a win brings it to 0, and only then does OK open the rate-us panel.
        // From 2 it only reaches 1, and a rated game never shows the panel.
        PlayerPrefs.SetInt("RateUsPanalCountDown", countdown);
        PlayerPrefs.SetInt("GameRated", rated);
        ShowResults(1, 1, 5, 0, 100);
        Do("click OK_Button");
        Assert.True(Shown(panel));
        Assert.False(Shown("BonusPanel"));
    }

    [Fact]
    public void RateUsAskLaterAndMoreGames()
    {
        PlayerPrefs.SetInt("RateUsPanalCountDown", 1);
        ShowResults(1, 1, 5, 0, 100);
        // Ask Later only closes the panel. RateUs saves GameRated as 1 and opens the store page,
        // and More Games opens a publisher search; both URLs are seen in the captured console.
        Do("click OK_Button", "click Ask_Later_Button");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("RateUsPanel"));

        Do("click _RateUs");
        Assert.Equal(1, PlayerPrefs.GetInt("GameRated"));
        Assert.Contains("OpenURL: market://details?id=", Printed);
        Assert.True(Shown("MainPanel"));

        Do("click More_Games_Button_Pressed");
        Assert.Contains("OpenURL: market://search?q=pub:", Printed);
    }

    [Theory]
    [InlineData("Gun_Selection_Button", 3, 2)]
    [InlineData("Level_Selection_Button", 2, 2)]
    [InlineData("Replay_Button", 4, 2)]
    [InlineData("Next_Level_Button", 4, 3)]
    public void ResultButtonsLoadTheirScenes(string button, int scene, int level)
    {
        // The results come from level 2, so only Next Level moves CurrentLevel on, to 3. The level
        // scene must then title its objective with that number.
        ShowResults(2, 1, 5, 0, 100);
        Do("click OK_Button", "click " + button, "wait 0.1");
        Assert.Equal(scene, Scene);
        Assert.Equal(level, PlayerPrefs.GetInt("CurrentLevel"));
        if (scene == 4) Assert.Equal("Level " + level, TextOf("Heading"));
    }

    [Fact]
    public void TheRemoveAdsButtonHidesOnceAdsAreRemoved()
    {
        // The button follows the Ads key within a frame, without the scene being reloaded.
        ShowResults(2, 3, 5, 0, 100);
        Assert.True(Shown("RemoveAdsButton"));
        PlayerPrefs.SetInt("Ads", 1);
        Do("wait 0.04");
        Assert.False(Shown("RemoveAdsButton"));
    }

    [Fact]
    public void WithNoOfferTheRewardSaysSoAndACompletedVideoAddsTheBonusOnceMore()
    {
        // With no video available, the reward panel shows the no-offer text. Once the callback
        // flags a completed video, the following frames add the same 11995 bonus a second time and
        // switch the title to Congrats.
        ShowResults(2, 1, 10, 4, 90);
        Do("click OK_Button", "click onClickRewardedVideo");
        Assert.Equal("Oopsss!", TextOf("Title"));
        Assert.Equal("No Offers Currently Available", TextOf("Body"));
        Do("click CloseReward");
        Assert.False(Shown("Reward") || Shown("FreeCoinsButton"));

        AdsManagerKG.rewardedVideoCallBackReturned = true;
        AdsManagerKG.rewardedVideoCompleted = true;
        Do("wait 0.5");
        Assert.Equal(25000 + 2 * 11995, Coins);
        Assert.Equal("Congrats!", TextOf("Title"));
    }

    [Fact]
    public void ACompletedVideoAfterALostLevelKeepsANewPlayersCoins()
    {
        // A loss earns no bonus, so a completed video still says Congrats but leaves the coins at
        // 25000.
        ShowResults(2, 3, 3, 1, 50);
        AdsManagerKG.rewardedVideoCallBackReturned = true;
        AdsManagerKG.rewardedVideoCompleted = true;
        Do("wait 0.5");
        Assert.Equal("Congrats!", TextOf("Title"));
        Assert.Equal(25000, Coins);
    }

    [Theory]
    [InlineData(1, 100, 1529, 6627)]
    [InlineData(1, 99, 1274, 6372)]
    [InlineData(1, 87, 1274, 6372)]
    [InlineData(1, 86, 1019, 6117)]
    [InlineData(1, 67, 1019, 6117)]
    [InlineData(1, 66, 509, 5607)]
    [InlineData(1, 57, 509, 5607)]
    [InlineData(1, 56, 0, 5098)]
    [InlineData(1, 42, 0, 5098)]
    [InlineData(1, 41, -509, 4589)]
    [InlineData(1, 27, -509, 4589)]
    [InlineData(1, 26, -1019, 4079)]
    [InlineData(-1, 10, 339, -1359)]
    public void TheAccuracyBonusChangesAtEachTierAndANegativeTotalLowersTheCoins(int level, float accuracy, int points, int total)
    {
        // With no kills or headshots, only the points and the accuracy bonus count; at level 1 the
        // points are 5098. The bonus changes in tiers: 100 gives 1529, 87-99 give 1274, 67-86 give
        // 1019, 57-66 give 509, 42-56 give 0, 27-41 give -509 and 26 gives -1019. For example, 86%
        // gives 5098 + 1019 = 6117. Level -1 at 10% ends with a total of -1359, which lowers the
        // coins.
        ShowResults(level, 1, 0, 0, accuracy);
        Assert.Equal(points.ToString(), TextOf("Accuracy"));
        Assert.Equal(total.ToString(), TextOf("Total"));
        Assert.Equal(25000 + total, Coins);
        // The accuracy text is red below zero, green above zero and black at zero. The total turns
        // red only when it is negative.
        Color expected = points < 0 ? Color.red : points > 0 ? Color.green : Color.black;
        Assert.Equal(expected, GameObject.Find("Accuracy").GetComponent<Text>().color);
        Assert.Equal(total < 0, GameObject.Find("Total").GetComponent<Text>().color == Color.red);
    }

    [Theory]
    [InlineData(3, 3, 4)]
    [InlineData(2, 5, 5)]
    [InlineData(24, 24, 25)]
    [InlineData(25, 25, 25)]
    public void ALevelIsUnlockedOnlyWhenTheHighestWasClearedAndNeverPast25(int level, int unlocked, int after)
    {
        // UnlockedLevels rises only when the cleared level equals it, and never past 25. Clearing
        // 2 with 5 unlocked keeps 5, clearing 24 gives 25, and clearing 25 keeps 25.
        PlayerPrefs.SetInt("UnlockedLevels", unlocked);
        ShowResults(level, 1, 5, 0, 100);
        Assert.Equal(after, PlayerPrefs.GetInt("UnlockedLevels"));
    }
}
