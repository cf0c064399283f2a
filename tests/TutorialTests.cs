/*
 * Plays the two tutorials through the player. On level 1, the word tutorial asks for ART, then
 * RAT, then ends, storing WORD_1 and WORD_2 so a restart shows no tutorial. On level 3, the hint
 * tutorial sets tutorialHint to 2 and resets it to 0 when it ends, whether through a hint tap or
 * the got-it button.
 */
using System.Linq;
using Player;
using Xunit;

// Level 1 of the English list: pan STAR, answers ART, RAT and STAR in that order. Level 3: pan SNOW, a hint costs 25.
public class TutorialTests
{
    /// <summary>
    /// Returns the text after ": " on the first TutorialScript line that is not a label, or null
    /// when no tutorial line is listed.
    /// </summary>
    static string Title(GamePlayer game)
    {
        string title = game.Run("screen").Split('\n').FirstOrDefault(x => x.StartsWith("PlayUI/Currobj/TutorialScript/") && !x.Contains("/Label: "));
        return title == null ? null : title.Substring(title.IndexOf(": ") + 2);
    }

    [Fact]
    public void TheFirstLevelTeachesItsFirstWordThenItsSecondThenNone()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.Start(data);
        Assert.Equal("Connect the letters to spell <color=#ce3702>ART</color>", Title(game));
        // TestGame.Pan sorts the letters while ignoring case, so the lower-case s is the masked S.
        Assert.Equal("ARsT", TestGame.Pan(game));
        Assert.DoesNotContain("[tap PlayUI.OnPressHint]", game.Run("screen"));

        // The S is masked and RAT is not checkable yet.
        game.Run("drag STAR");
        game.Run("drag RAT");
        // Neither drag changed the board.
        Assert.Equal("___ | _  |____", TestGame.Board(game));
        game.Run("drag ART");
        Assert.Equal("_A_ | R  |_T__", TestGame.Board(game));
        Assert.Equal("Good job! Now spell <color=#ce3702>RAT</color>", Title(game));
        Assert.Equal("ARsT", TestGame.Pan(game));

        game.Run("drag RAT");
        // Spelling RAT ends the tutorial and unmasks the S.
        Assert.Null(Title(game));
        Assert.Equal("ARST", TestGame.Pan(game));
        Assert.Equal("WORD_1: 1\n", game.Run("prefs WORD_1"));
        Assert.Equal("WORD_2: 1\n", game.Run("prefs WORD_2"));
        game.Run("quit");

        game = TestGame.Start(data);
        Assert.Null(Title(game));
        Assert.Equal("ARST", TestGame.Pan(game));
        game.Run("quit");
    }

    // A new player on level 3, where the hint tutorial shows.
    static GamePlayer StartOnLevel3()
    {
        string data = TestGame.NewDataFolder();
        TestGame.SetPref(data, "MaxLevel22", 2);
        TestGame.SetPref(data, "CurrLevel22", 2);
        return TestGame.Start(data);
    }

    [Fact]
    public void TheHintTutorialGivesTwoFreeHintsAndTakesThemBackWhenItEnds()
    {
        GamePlayer game = StartOnLevel3();
        Assert.Equal("Stuck? A hint reveals a letter, or shuffle the letters.", Title(game));
        // Two free hints are granted.
        Assert.Equal(2, TutorialManager.Instance.tutorialHint);

        game.Run("tap PlayUI.OnPressHint");
        // Coins is still unset, so this hint cost nothing.
        Assert.Equal("Coins: (none)\n", game.Run("prefs Coins"));
        Assert.Null(Title(game));
        // Using one hint ends the tutorial and takes back the other free hint.
        Assert.Equal(0, TutorialManager.Instance.tutorialHint);
        game.Run("tap PlayUI.OnPressHint");
        // This hint is paid: 200 coins less the 25 that a level-3 hint costs gives 175.
        Assert.Equal("Coins: 175\n", game.Run("prefs Coins"));
        game.Run("quit");

        // Left for the menu and entered again, it grants the two once.
        game = StartOnLevel3();
        game.Run("tap PlayUI.OnPressBack");
        game.Run("tap PopUpDailyRewardUI.OnPressReceiveHandler");
        game.Run("tap MainUI.OnPressPlayHanlder");
        game.Run("tap PlayUI.OnPressHint");
        game.Run("tap PlayUI.OnPressHint");
        // After the 20-coin reward there are 220 coins. One free hint and one paid hint give 220 -
        // 25 = 195.
        Assert.Equal("Coins: 195\n", game.Run("prefs Coins"));
        game.Run("quit");

        // Leaving it with "got it" takes them back too.
        game = StartOnLevel3();
        game.Run("tap TutorialManager.OnPressGotitButton");
        Assert.Null(Title(game));
        Assert.Equal(0, TutorialManager.Instance.tutorialHint);
        // Got it also writes HINT_RESET as 1.
        Assert.Equal("HINT_RESET: 1\n", game.Run("prefs HINT_RESET"));
        game.Run("quit");
    }
}
