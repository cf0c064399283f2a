/*
 * Covers where a launch lands: a fresh data folder opens the play screen, while a saved MaxLevel22
 * of 2 leads to the main menu. It also checks that the daily reward is claimed once a day, going
 * by the coins and the screens listed.
 */
using Player;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchOpensThePlayScreenAndLaterLaunchesTheMainMenu()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.Start(data);
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        game.Run("quit");

        TestGame.SetPref(data, "MaxLevel22", 2);
        game = TestGame.Start(data);
        string screen = game.Run("screen");
        // This prefix has no trailing newline, so other screens may be listed after MainUI.
        Assert.StartsWith("screens: MainUI", screen);
        Assert.Contains("MainUI/Currobj/TotalCoinsText: 200", screen);
        game.Run("quit");
    }

    [Fact]
    public void DailyRewardIsClaimedOnceADay()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.StartLater(data, 2);
        string screen = game.Run("screen");
        Assert.StartsWith("screens: MainUI\n", screen);
        // These are 200 coins, as in the first test, plus 20 from the reward that StartLater
        // claimed.
        Assert.Contains("MainUI/Currobj/TotalCoinsText: 220", screen);
        Assert.Equal("Coins: 220\n", game.Run("prefs Coins"));
        game.Run("quit");

        game = TestGame.Start(data);
        // With the trailing newline, MainUI must be the only screen, so the reward is not offered
        // again on the same day.
        Assert.StartsWith("screens: MainUI\n", game.Run("screen"));
        game.Run("quit");
    }
}
