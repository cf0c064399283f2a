using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

// The bundled English list has three stages of five levels, words up to 4, 5 and 6 letters; once the server's
// pack is cached a fourth stage of three follows.
public class LevelSelectTests
{
    // A first launch with MaxLevel22 already at maxLevel, opening the level list from the play screen.
    static GamePlayer OpenList(int maxLevel)
    {
        string data = TestGame.NewDataFolder();
        TestGame.SetPref(data, "MaxLevel22", maxLevel);
        GamePlayer game = TestGame.Start(data);
        Assert.Equal("", game.Run("tap PlayUI.OnPressLevelList"));
        return game;
    }

    // A later launch, on the four stages of the cached pack: the main menu, its daily reward, then play.
    static GamePlayer OpenListLater(int maxLevel)
    {
        GamePlayer game = TestGame.StartLater(TestGame.NewDataFolder(), maxLevel);
        game.Run("tap MainUI.OnPressPlayHanlder");
        Assert.Equal("", game.Run("tap PlayUI.OnPressLevelList"));
        return game;
    }

    // The card in view: its texts, and per tile its number, ring or lock.
    static string Card(GamePlayer game)
    {
        return string.Join("|", game.Run("screen").Split('\n').Where(x => x.Contains("/gridRect/")).Select(x => x.Substring(x.IndexOf(": ") + 2)));
    }

    static int OpenTiles(GamePlayer game)
    {
        return game.Run("screen").Split(' ', '\n').Count(x => x == "Item.OnPressPlayUI]");
    }

    [Fact]
    public void TheLevelListShowsTheStagesAndPlaysAnOpenLevel()
    {
        GamePlayer game = OpenList(4);
        Assert.StartsWith("screens: LevelSelectUI\n", game.Run("screen"));
        Assert.Equal("LEVEL LIST|Stage 1|Up to 4 letters|1|2|3|4|5|ring|4/5", Card(game));
        Assert.Equal(5, OpenTiles(game));

        game.Run("tap LevelSelectUI.OnPressNextPage");
        Assert.Equal("LEVEL LIST|Stage 2|Up to 5 letters|lock|lock|lock|lock|lock|0/5", Card(game));
        Assert.Equal(0, OpenTiles(game));

        game.Run("tap LevelSelectUI.OnPressLastPage");
        Assert.Equal("", game.Run("tap Item.OnPressPlayUI 2"));
        string screen = game.Run("screen");
        Assert.StartsWith("screens: PlayUI\n", screen);
        Assert.Equal("ENOT", new string(screen.Split('\n').First(x => x.StartsWith("pan: ")).Substring(5).Replace(" ", "").OrderBy(c => c).ToArray()));
        Assert.Equal("CurrLevel22: 1\n", game.Run("prefs CurrLevel22"));
        Assert.Equal("MaxLevel22: 4\n", game.Run("prefs MaxLevel22"));

        game.Run("tap PlayUI.OnPressLevelList");
        Assert.Equal("", game.Run("tap LevelSelectUI.OnPressBackHandler"));
        Assert.StartsWith("screens: MainUI", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void TheListOpensAtTheStageInPlayWithPassedCurrentAndLockedTiles()
    {
        GamePlayer game = OpenListLater(7);
        Assert.Equal("LEVEL LIST|Stage 2|Up to 5 letters|6|7|8|ring|lock|lock|2/5", Card(game));
        Assert.Equal(3, OpenTiles(game));
        game.Run("tap LevelSelectUI.OnPressLastPage");
        Assert.Equal("LEVEL LIST|Stage 1|Up to 4 letters|1|2|3|4|5|5/5", Card(game));
        game.Run("quit");

        game = OpenList(0);
        Assert.Equal("LEVEL LIST|Stage 1|Up to 4 letters|1|ring|lock|lock|lock|lock|0/5", Card(game));
        Assert.Equal(1, OpenTiles(game));
        game.Run("quit");
    }

    // The stages of the three cards left to right; each card sits at its own stage's place on the grid.
    static string Cards()
    {
        LevelSelectUI ui = (LevelSelectUI)UIManager.Instance.DicUI["LevelSelectUI"];
        LevelItems[] cards = ui.gridRect.GetComponentsInChildren<LevelItems>().OrderBy(c => c.transform.localPosition.x).ToArray();
        foreach (LevelItems card in cards)
            Assert.Equal(card.Big_level, Mathf.RoundToInt(card.transform.localPosition.x / ui.itemWidth));
        return string.Join(",", cards.Select(c => c.Big_level + 1));
    }

    // The stage in view, then the stages on the cards.
    static string InView(GamePlayer game)
    {
        return Card(game).Split('|')[1].Substring(6) + " " + Cards();
    }

    [Fact]
    public void CardsAreMadeOnlyForStagesThatExist()
    {
        GamePlayer game = OpenListLater(12);
        Assert.Equal("3 2,3,4", InView(game));
        game.Run("tap LevelSelectUI.OnPressLastPage");
        game.Run("tap LevelSelectUI.OnPressLastPage");
        Assert.Equal("1 1,2,3", InView(game));
        game.Run("quit");

        // The German list has two stages.
        game = TestGame.Start(TestGame.NewDataFolder(), "Germany");
        game.Run("tap PopUpMainLanguageUI.OnPressGerman Deutsch");
        Assert.Equal("", game.Run("tap PlayUI.OnPressLevelList"));
        Assert.Equal("1 1,2", InView(game));
        game.Run("tap LevelSelectUI.OnPressNextPage");
        Assert.Equal("2 1,2", InView(game));
        game.Run("quit");
    }

    [Fact]
    public void PagingMovesTheCardsAlongWithTheStagesInView()
    {
        GamePlayer game = OpenListLater(2);
        Assert.Equal("1,2,3", Cards());

        // Each step: the stage in view, then the stages on the cards, which move as the grid passes a card width.
        string[] forward = { "2 1,2,3", "3 2,3,4", "4 2,3,4" }, back = { "3 2,3,4", "2 2,3,4", "1 1,2,3" };
        foreach (string step in forward)
        {
            Assert.Equal("", game.Run("tap LevelSelectUI.OnPressNextPage"));
            Assert.Equal(step, InView(game));
        }
        Assert.DoesNotContain("OnPressNextPage", game.Run("screen"));
        foreach (string step in back)
        {
            Assert.Equal("", game.Run("tap LevelSelectUI.OnPressLastPage"));
            Assert.Equal(step, InView(game));
        }
        Assert.DoesNotContain("OnPressLastPage", game.Run("screen"));
        game.Run("quit");
    }
}
