/*
 * Drives the game through its text commands to check what choosing a language changes: the menu
 * and play labels, the Languages pref, the flag sprite, the chapter lists and the board of the
 * first level. Each test starts from a fresh data folder made by TestGame, taps through the
 * screens and reads results back from the screen dump, prefs lookups and the DictionaryManager and
 * UIManager singletons. A tap that works returns an empty string, so many results are compared
 * with "". The language pop-up is reached from the menu, or opens by itself on a first launch with
 * a German-speaking country.
 */
using System.Linq;
using Player;
using Xunit;

// Level 1 of the German list: BROT across row 0, ROT down from (1,0), TOR across row 2. The levels played
// come from the chosen language's list.
public class LanguageTests
{
    /// <summary>
    /// Goes from the play screen back to the main menu, opens the language pop-up and taps the
    /// given handler with the button's name. The caller must be on PlayUI, and each of the three
    /// taps has to return an empty string.
    /// </summary>
    static void ChooseFromMenu(GamePlayer game, string handler, string name)
    {
        Assert.Equal("", game.Run("tap PlayUI.OnPressBack"));
        Assert.Equal("", game.Run("tap MainUI.OnPressLanguage"));
        Assert.Equal("", game.Run("tap PopUpMainLanguageUI." + handler + " " + name));
    }

    [Fact]
    public void ChoosingGermanFromTheMenuSwitchesTextsFlagAndLevelList()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolderPastFirstWords());
        // The English hint label is checked first, so the German label after the switch shows a
        // real change.
        Assert.Contains("PlayUI/OnPressHint/Label: Hint\n", game.Run("screen"));
        ChooseFromMenu(game, "OnPressGerman", "Deutsch");
        string screen = game.Run("screen");
        Assert.DoesNotContain("PopUpMainLanguageUI", screen);
        Assert.Contains("MainUI/Currobj/OnPressPlayHanlder/Label: Spielen\n", screen);
        Assert.Contains("MainUI/Currobj/OnPressLanguage/Label: Sprache\n", screen);
        Assert.Equal("Languages: German\n", game.Run("prefs Languages"));
        Assert.Equal("FlagGerman", ((MainUI)UIManager.Instance.MainTF).Language.sprite.name);

        // The German chapters: three levels each, words up to 5 and 6 letters.
        Assert.Equal(new[] { 3, 3 }, DictionaryManager.Instance.LevelList);
        Assert.Equal(new[] { 5, 6 }, DictionaryManager.Instance.WordLength);

        // The play button's handler keeps the game's spelling, OnPressPlayHanlder.
        Assert.Equal("", game.Run("tap MainUI.OnPressPlayHanlder"));
        screen = game.Run("screen");
        Assert.Contains("PlayUI/OnPressHint/Label: Tipp\n", screen);
        // Board rows are joined with "|". This is German level 1, unlike the English board "___ |
        // _  |____" in the last test.
        Assert.Equal("____| _  | ___", TestGame.Board(game));
        game.Run("quit");
    }

    [Fact]
    public void TheDailyButtonFollowsTheLanguage()
    {
        // StartLater at DAILY_START_LEVEL shows the daily button on the English menu, so its
        // absence afterwards comes from the switch alone.
        GamePlayer game = TestGame.StartLater(TestGame.NewDataFolder(), DailyController.DAILY_START_LEVEL);
        Assert.Contains("[tap MainUI.OnPressDailyHanlder]", game.Run("screen"));
        game.Run("tap MainUI.OnPressLanguage");
        game.Run("tap PopUpMainLanguageUI.OnPressGerman Deutsch");
        Assert.DoesNotContain("[tap MainUI.OnPressDailyHanlder]", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void ProgressIsKeptPerLanguage()
    {
        string data = TestGame.NewDataFolder();
        TestGame.Start(data).Run("quit");
        // MaxLevel22 and CurrLevel22 are written between the two launches, so the second launch
        // opens on a later English level.
        TestGame.SetPref(data, "MaxLevel22", 1);
        TestGame.SetPref(data, "CurrLevel22", 1);

        GamePlayer game = TestGame.Start(data);
        string english2 = TestGame.Board(game);
        ChooseFromMenu(game, "OnPressGerman", "Deutsch");
        game.Run("tap MainUI.OnPressPlayHanlder");
        Assert.Equal("____| _  | ___", TestGame.Board(game));
        // Playing German level 1 writes nothing under MaxLevel33, and the English values set above
        // are still there after the round trip.
        Assert.Equal("MaxLevel33: (none)\n", game.Run("prefs MaxLevel33"));

        ChooseFromMenu(game, "OnPressEnglish", "English");
        game.Run("tap MainUI.OnPressPlayHanlder");
        Assert.Equal(english2, TestGame.Board(game));
        Assert.Equal("MaxLevel22: 1\n", game.Run("prefs MaxLevel22"));
        Assert.Equal("CurrLevel22: 1\n", game.Run("prefs CurrLevel22"));
        game.Run("quit");
    }

    [Fact]
    public void FirstLaunchInAGermanSpeakingCountryGoesOnAfterTheLanguagePopUp()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder(), "Germany");
        Assert.StartsWith("screens: PopUpMainLanguageUI\n", game.Run("screen"));
        Assert.Equal("", game.Run("tap PopUpMainLanguageUI.OnPressGerman Deutsch"));
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        Assert.Equal("____| _  | ___", TestGame.Board(game));
        game.Run("quit");

        // Closing it goes on too, in the device's language.
        game = TestGame.Start(TestGame.NewDataFolder(), "Germany");
        Assert.Equal("", game.Run("tap PopUpMainLanguageUI.OnPressClose"));
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        // Closing without a choice gives the English board of PlayTests, so the country alone does
        // not switch the level list.
        Assert.Equal("___ | _  |____", TestGame.Board(game));
        game.Run("quit");
    }
}
