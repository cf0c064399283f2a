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

        // The words over the bees' cells catch nothing now, and the bees flown away are gone; the pass pays the one
        // bee.
        foreach (string word in new[] { "POET", "COPE", "POCKET" })
            game.Run("drag " + word);
        Assert.Equal("bees: waiting , caught 1", Bees(game));
        PlayUI ui = (PlayUI)UIManager.Instance.DicUI["PlayUI"];
        Assert.DoesNotContain(ui.lines.SelectMany(x => x.cells), x => x.BeeAni.gameObject.activeSelf);
        game.Run("wait 6");
        string screen = game.Run("screen");
        Assert.Contains("PopupLevelPassUI/Currobj/BeeNumText: x1\n", screen);
        Assert.Contains("PopupLevelPassUI/Currobj/BeeCoinsText: +10\n", screen);
        game.Run("quit");
    }

    // A player who chose German on the first launch: the second gets today's German daily from the server, and
    // English's is kept from the first. The English daily's three bees fly away after the German daily's three, to
    // the same five places in turn. Two letters of a pan never make a word.
    [Fact]
    public void BeesFlyAwayInTheDailiesOfTwoLanguagesOneAfterTheOther()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.Start(data);
        game.Run("tap PlayUI.OnPressBack");
        game.Run("tap MainUI.OnPressLanguage");
        game.Run("tap PopUpMainLanguageUI.OnPressGerman Deutsch");
        game.Run("quit");
        TestGame.SetPref(data, "MaxLevel33", DailyController.DAILY_START_LEVEL);
        game = OpenDaily(data);
        string word = Pan.instance.letterTexts[0].letter + Pan.instance.letterTexts[1].letter;
        for (int i = 0; i < 5; i++)
            game.Run("drag " + word);
        Assert.Equal("bees: waiting , caught 0", Bees(game));
        game.Run("wait 2");
        game.Run("tap PlayUI.OnPressBack");
        game.Run("tap MainUI.OnPressLanguage");
        game.Run("tap PopUpMainLanguageUI.OnPressEnglish English");
        game.Run("tap MainUI.OnPressDailyHanlder");
        Assert.Equal("bees: waiting 5&2 2&2 2&0, caught 0", Bees(game));
        foreach (string tried in new[] { "ECO", "TEC", "CEP", "OCK", "KOP" })
            Assert.Equal("", game.Run("drag " + tried));
        Assert.Equal("bees: waiting , caught 0", Bees(game));
        game.Run("quit");
    }

    // The daily's pan has two letters more than level 1's; masked while its pass pop-up showed, they wait in the
    // pool until level 2 and come back unmasked.
    [Fact]
    public void LettersOfTheDailyUsedAgainOnALaterLevelAreNotMasked()
    {
        GamePlayer game = OpenDaily(TestGame.NewDataFolder());
        foreach (string word in new[] { "TOP", "POKE", "POET", "COPE", "POCKET" })
            game.Run("drag " + word);
        game.Run("wait 6");
        game.Run("tap PopupLevelPassUI.OnPressNextLevel");
        game.Run("tap PopUpFreeHintsUI.OnpressNoHandler");
        foreach (string word in new[] { "ART", "RAT", "STAR" })
            game.Run("drag " + word);
        game.Run("wait 5");
        game.Run("tap PopupLevelPassUI.OnPressNextLevel");
        Assert.Equal("ENOT", TestGame.Pan(game));
        Assert.All(Pan.instance.letterTexts, x => Assert.Equal(0f, x.Mask.color.a));
        game.Run("quit");
    }

    // Daily levels from the server with fewer fields: no bee positions, no mark either.
    [Fact]
    public void ADailyLevelWithoutItsLastFieldsIsReadWithoutThem()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        GameLevel level = DictionaryManager.Instance.DealDictionaryString("2026-12-10%CAT&3&1%CAT&0&0&0%ACT%2", true);
        Assert.Equal(2, level.HaveMarkWord);
        Assert.False(level.bDailyPuzzle);
        level = DictionaryManager.Instance.DealDictionaryString("2026-12-10%CAT&3&1%CAT&0&0&0%ACT", true);
        Assert.Equal(new[] { "ACT" }, level.extraWordsList);
        game.Run("quit");
    }
}
