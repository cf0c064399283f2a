using System.Linq;
using Player;
using Xunit;

// Today's English daily, the list's first as TestGame's server dates it: pan POCKET; TOP runs down from (5,2), POKE
// down from (0,0), POET across row 2 from (2,2), COPE down from (2,0), POCKET across row 0; bees on (5,2), (2,2) and
// (2,0); KEPT is an extra word. Five words give five steps.
public class DailyTests
{
    // A player past the daily's start level, who has done the bee tutorial (TutorialTests has it), opens the daily
    // from the main menu, the day's login reward claimed first.
    static GamePlayer OpenDaily(string data)
    {
        TestGame.SetPref(data, "DAILY_BEE", 1);
        GamePlayer game = TestGame.StartLater(data, DailyController.DAILY_START_LEVEL);
        Assert.Equal("", game.Run("tap MainUI.OnPressDailyHanlder"));
        return game;
    }

    static string Line(GamePlayer game, string start)
    {
        return game.Run("screen").Split('\n').First(x => x.StartsWith(start));
    }

    static string Bees(GamePlayer game)
    {
        return Line(game, "bees: ");
    }

    static string Steps(GamePlayer game)
    {
        return Line(game, "PlayUI/Currobj/BeeManagerScript/DailyNumObj/DailyNumText: ");
    }

    [Fact]
    public void TheDailyButtonOpensTodaysPuzzleWhoseCaughtBeesPayAtTheEndAndTheDayIsDone()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = OpenDaily(data);
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        Assert.EndsWith(": 5", Steps(game));
        Assert.Equal("bees: waiting 5&2 2&2 2&0, caught 0", Bees(game));

        game.Run("drag TOP");
        Assert.Equal("bees: waiting 2&2 2&0, caught 1", Bees(game));
        Assert.EndsWith(": 4", Steps(game));
        foreach (string word in new[] { "POKE", "POET", "COPE", "POCKET" })
            game.Run("drag " + word);
        Assert.Equal("bees: waiting , caught 3", Bees(game));
        game.Run("wait 6");
        string screen = game.Run("screen");
        Assert.Contains("PopupLevelPassUI/Currobj/BeeNumText: x3\n", screen);
        Assert.Contains("PopupLevelPassUI/Currobj/BeeCoinsText: +30\n", screen);
        Assert.Equal("Coins: 250\n", game.Run("prefs Coins"));

        game.Run("tap PopupLevelPassUI.OnPressNextLevel");
        game.Run("tap PopUpFreeHintsUI.OnpressNoHandler");
        game.Run("tap PlayUI.OnPressBack");
        screen = game.Run("screen");
        Assert.StartsWith("screens: MainUI\n", screen);
        Assert.Contains("MainUI/Currobj/FinishDalyPuzzle/Done: Done\n", screen);
        game.Run("quit");

        // Not again the same day, after a restart too: the button shows its message.
        game = TestGame.Start(data);
        game.Run("tap MainUI.OnPressDailyHanlder");
        screen = game.Run("screen");
        Assert.StartsWith("screens: MainUI\n", screen);
        Assert.Contains("MainUI/Currobj/DaluPuzzleMes/Message: Come back tomorrow for a new puzzle!\n", screen);
        Assert.Equal("Coins: 250\n", game.Run("prefs Coins"));
        game.Run("quit");
    }

    [Fact]
    public void TheBeesCaughtStayCaughtAfterARelaunch()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = OpenDaily(data);
        game.Run("drag TOP");
        game.Run("quit");

        game = TestGame.Start(data);
        game.Run("tap MainUI.OnPressDailyHanlder");
        Assert.Equal("bees: waiting 2&2 2&0, caught 1", Bees(game));
        game.Run("drag TOP");
        game.Run("drag POET");
        Assert.Equal("bees: waiting 2&0, caught 2", Bees(game));
        game.Run("quit");
    }

    [Fact]
    public void EveryWordTriedUsesAStepAndWhenNoneIsLeftTheBeesNotCaughtFlyAway()
    {
        GamePlayer game = OpenDaily(TestGame.NewDataFolder());
        game.Run("drag KEPT");
        game.Run("drag ECO");
        game.Run("drag TOP");
        Assert.EndsWith(": 2", Steps(game));
        Assert.Equal("bees: waiting 2&2 2&0, caught 1", Bees(game));

        game.Run("drag TEC");
        game.Run("drag POKE");
        Assert.EndsWith(": 0", Steps(game));
        Assert.Equal("bees: waiting , caught 1", Bees(game));

        // The words over the bees' cells catch nothing now; the pass pays the one bee.
        foreach (string word in new[] { "POET", "COPE", "POCKET" })
            game.Run("drag " + word);
        Assert.Equal("bees: waiting , caught 1", Bees(game));
        game.Run("wait 6");
        string screen = game.Run("screen");
        Assert.Contains("PopupLevelPassUI/Currobj/BeeNumText: x1\n", screen);
        Assert.Contains("PopupLevelPassUI/Currobj/BeeCoinsText: +10\n", screen);
        game.Run("quit");
    }
}
