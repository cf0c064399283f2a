/*
 * Plays English levels through drag, tap and wait commands and checks the board, pan, prefs and
 * pop-ups that follow. Board strings join the grid's rows with "|". An underscore is a hidden cell
 * and a space is no cell, so finding ART, RAT and STAR (column 1, row 0 and row 2) turns "___ | _
 * |____" into "RAT | R  |STAR". Some tests seed prefs before a second launch or run on a
 * LocalServer with its own pack. The checks cover MaxLevel22, Coins, Wrong_Num and the extra-word
 * counters.
 */
using System.Linq;
using Player;
using Server;
using Xunit;

// Level 1 of the English list: pan STAR; ART runs down from (1,0), RAT and STAR across rows 0 and 2; TSAR, SAT
// and others are its extra words.
public class PlayTests
{
    [Fact]
    public void PlayingTheFirstLevelOpensThePassPopUpAndItsNextButtonTheSecondLevel()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolderPastFirstWords());
        Assert.Equal("___ | _  |____", TestGame.Board(game));
        Assert.Equal("ARST", TestGame.Pan(game));

        Assert.Equal("", game.Run("drag ART"));
        Assert.Equal("", game.Run("drag RAT"));
        Assert.Equal("", game.Run("drag STAR"));
        // The wait gives the game time to open the pass pop-up before the screen is read.
        game.Run("wait 5");
        string screen = game.Run("screen");
        Assert.StartsWith("screens: PlayUI, PopupLevelPassUI\n", screen);
        Assert.Equal("RAT | R  |STAR", TestGame.Board(game));
        // Three words found give a score of 3, and TotalScore equals it because this is the first
        // level scored in the folder.
        Assert.Contains("PopupLevelPassUI/Currobj/ScoreText: 3\n", screen);
        Assert.Contains("PopupLevelPassUI/Currobj/LevelText: Level-1\n", screen);
        Assert.Equal("MaxLevel22: 1\n", game.Run("prefs MaxLevel22"));
        Assert.Equal("CurrLevel22: 1\n", game.Run("prefs CurrLevel22"));
        Assert.Equal("TotalScore: 3\n", game.Run("prefs TotalScore"));

        // Notifications are off, so the free-hints offer comes before the next level.
        Assert.Equal("", game.Run("tap PopupLevelPassUI.OnPressNextLevel"));
        Assert.Equal("", game.Run("tap PopUpFreeHintsUI.OnpressNoHandler"));
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        Assert.Equal("ENOT", TestGame.Pan(game));
        // Level 2 has the letters E, N, O and T, sorted, and a board of five rows.
        Assert.Equal("_  _|_  _|____|_ _ |  _ ", TestGame.Board(game));
        game.Run("quit");
    }

    // A server whose pack ends in a level of one word, CAT: its score counts up to the total too.
    [Fact]
    public void ALevelOfOneWordCountsItsScoreUp()
    {
        string folder;
        // The first string is the pack, with one level under the key 22. ShopTests fills the
        // second and third strings with a shop config and a shop fix; here they stay empty.
        LocalServer server = TestGame.Server("{\"22\":[\"CAT&3&1%CAT&0&0&0%ACT%0\"]}", "{}", "{}", out folder);
        string data = TestGame.NewDataFolderPastFirstWords();
        // The first launch fetches the pack. The prefs then place the player at index 15, just
        // past the 15 bundled levels, so the pack's one level is the one played.
        TestGame.StartOn(server.Url, data).Run("quit");
        TestGame.SetPref(data, "MaxLevel22", 15);
        TestGame.SetPref(data, "CurrLevel22", 15);
        GamePlayer game = TestGame.StartOn(server.Url, data);
        // A later launch opens on the main menu behind the daily reward pop-up, which has to be
        // closed before play.
        game.Run("tap PopUpDailyRewardUI.OnPressReceiveHandler");
        game.Run("tap MainUI.OnPressPlayHanlder");
        game.Run("drag CAT");
        game.Run("wait 5");
        Assert.Contains("PopupLevelPassUI/Currobj/ScoreText: 1\n", game.Run("screen"));
        game.Run("quit");
        server.Stop();
    }

    // STREAM is the last of the server's 18 levels.
    [Fact]
    public void PastTheLastLevelTheMainMenuOpensInsteadOfAnEmptyBoard()
    {
        string data = TestGame.NewDataFolder();
        TestGame.SetPref(data, "BONOUS_WORD", 1);
        // The two 17s place the game on the last of the 18 levels, counted from 0.
        GamePlayer game = TestGame.StartLater(data, 17, 17);
        game.Run("tap MainUI.OnPressPlayHanlder");
        foreach (string word in new[] { "STREAM", "SEAT", "RATE", "MEAT", "ART" })
            game.Run("drag " + word);
        game.Run("wait 5");
        game.Run("tap PopupLevelPassUI.OnPressNextLevel");
        Assert.Equal("", game.Run("tap PopUpFreeHintsUI.OnpressNoHandler"));
        Assert.StartsWith("screens: MainUI\n", game.Run("screen"));

        // A second tap on play also stays on the menu, so the end of the list never opens an empty
        // board.
        Assert.Equal("", game.Run("tap MainUI.OnPressPlayHanlder"));
        Assert.StartsWith("screens: MainUI\n", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void TheExtraWordMeterAndItsTargetMoveOnWhenClaimed()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolderPastFirstWords());
        // These five are extra words of level 1. Claiming them at the meter empties it.
        foreach (string word in new[] { "TAR", "SAT", "ARTS", "RATS", "TSAR" })
            game.Run("drag " + word);
        game.Run("tap PlayUI.OnPressExtraWord");
        Assert.Equal("", game.Run("tap PopUpExtraWordUI.OnPressClaimHandler"));
        ExtraProgress meter = ((PlayUI)UIManager.Instance.DicUI["PlayUI"]).ExtraProgressScript;
        // After the claim the meter reads 0 and its target rises from 5, the maximum seen in the
        // next test, to 8.
        Assert.Equal(new[] { 0f, 8f }, new[] { meter.current, meter.target });
        game.Run("tap PlayUI.OnPressExtraWord");
        Assert.Contains("PopUpExtraWordUI/Currobj/ProgressValue: 0 / 8\n", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void WordsAreFoundRepeatedExtraOrWrong()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolderPastFirstWords());
        game.Run("drag ART");
        Assert.Equal("_A_ | R  |_T__", TestGame.Board(game));
        Assert.Equal("nextword: RAT\n", game.Run("prefs nextword"));

        // A repeated answer only flashes its cells.
        game.Run("drag ART");
        Assert.Equal("_A_ | R  |_T__", TestGame.Board(game));
        // Wrong_Num stays 0, so a repeat does not count as a wrong word.
        Assert.Equal(0, UIManager.Instance.Wrong_Num);

        game.Run("drag TSAR");
        // TSAR counts as an extra word: the progress goes to 1 of a maximum of 5, and the word is
        // listed on ExtraWord.
        Assert.Equal("ExtraWordPorgress22: 1\n", game.Run("prefs ExtraWordPorgress22"));
        Assert.Equal("ExtraWordMaxProgress22: 5\n", game.Run("prefs ExtraWordMaxProgress22"));
        Assert.Equal(new[] { "TSAR" }, ExtraWord.instance.extraWords);

        game.Run("drag TRAS");
        // The pan has one T: passing over it again adds nothing, so STAT reads STA.
        game.Run("drag STAT");
        // TRAS and STA are both wrong, which gives 2. Neither changes the board or the extra-word
        // progress.
        Assert.Equal(2, UIManager.Instance.Wrong_Num);
        Assert.Equal("_A_ | R  |_T__", TestGame.Board(game));
        Assert.Equal("ExtraWordPorgress22: 1\n", game.Run("prefs ExtraWordPorgress22"));
        game.Run("quit");
    }

    [Fact]
    public void AHintWithTooFewCoinsOpensTheShop()
    {
        string data = TestGame.NewDataFolderPastFirstWords();
        // A hint costs 25 (the coins go from 200 to 175 in the last test), so 10 coins open the
        // shop and nothing is spent.
        TestGame.SetPref(data, "Coins", 10);
        GamePlayer game = TestGame.Start(data);
        game.Run("tap PlayUI.OnPressHint");
        Assert.StartsWith("screens: PlayUI, PopUpShopUI\n", game.Run("screen"));
        Assert.Equal("___ | _  |____", TestGame.Board(game));
        Assert.Equal("Coins: 10\n", game.Run("prefs Coins"));
        game.Run("quit");
    }

    // A hint opens ART's first hidden cell: its A shows already, found with RAT.
    [Fact]
    public void CrossingWordsShareTheirCell()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolderPastFirstWords());
        game.Run("drag RAT");
        game.Run("tap PlayUI.OnPressHint");
        // Only the middle cell of column 1 turns to R, and the coins fall from 200 to 175.
        Assert.Equal("RAT | R  |____", TestGame.Board(game));
        Assert.Equal("Coins: 175\n", game.Run("prefs Coins"));
        game.Run("quit");
    }
}
