using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Player;
using UnityEngine;
using Xunit;

public class ComponentsTests
{
    static string ClaimButton(GamePlayer game)
    {
        string line = game.Run("screen").Split('\n').First(x => x.Contains("/OnPressClaimHandler: "));
        return line.Substring(line.IndexOf(": ") + 2);
    }

    // Level 1 of the English list has five extra words, one full meter.
    [Fact]
    public void TheClaimButtonPlaysItsFramesOnlyWhenTheMeterIsFull()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        game.Run("tap PlayUI.OnPressExtraWord");
        Assert.Equal("<ClaimOff>", ClaimButton(game));
        game.Run("wait 0.5");
        Assert.Equal("<ClaimOff>", ClaimButton(game));
        game.Run("tap PopUpExtraWordUI.OnPressCloseHandler");

        RectTransform meter = ((PlayUI)UIManager.Instance.DicUI["PlayUI"]).ExtraProgressScript.GetComponent<RectTransform>();
        game.Run("drag ARTS");
        Assert.Equal(40f, meter.sizeDelta.x);
        foreach (string word in new[] { "RATS", "TSAR", "TAR", "SAT" })
            game.Run("drag " + word);
        Assert.Equal(200f, meter.sizeDelta.x);

        game.Run("tap PlayUI.OnPressExtraWord");
        int frame = int.Parse(ClaimButton(game).Substring(11, 1));
        // A frame lasts 0.1 s, so it changes every fifth game frame (45 a second).
        for (int i = 1; i <= 5; i++)
        {
            game.Run("wait 0.12");
            Assert.Equal("<ClaimFrame" + (frame + i) % 4 + ">", ClaimButton(game));
        }
        game.Run("quit");
    }

    [Fact]
    public void TheHomeAndShopButtonsSitAtTheirMarginsFromTheTopCorners()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        Transform play = UIManager.Instance.DicUI["PlayUI"].transform;
        // The canvas is 1080 by 1920; the buttons keep 100 from their side and from the top.
        Assert.Equal(new Vector3(-440, 860, 0), play.Find("Currobj/OnPressBack").position);
        Assert.Equal(new Vector3(440, 860, 0), play.Find("OnPressShop").position);
        game.Run("quit");
    }

    // What the game logged meanwhile, line by line.
    static string[] Logged(System.Action run)
    {
        StringWriter log = new StringWriter();
        EngineHost.Log = log;
        run();
        EngineHost.Log = TextWriter.Null;
        return log.ToString().Split('\n').Select(x => x.TrimEnd('\r')).ToArray();
    }

    static string[] Check()
    {
        string[] lines = Logged(DealUpToSerVerFile.Instance.init);
        Assert.Contains("check over", lines);
        return lines.Where(x => x.StartsWith("i:")).ToArray();
    }

    [Fact]
    public void TheLevelFileCheckLogsEachBadLevelByItsFirstFault()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        // The shipped list is sound; its second version adds a level at index 3.
        Assert.Empty(Check());
        Assert.Equal(new[] { "3afterlist" }, Logged(DealUpToSerVerFile.Instance.dealDiff).Where(x => x.EndsWith("afterlist") || x.EndsWith("0000")));

        // Level 0 is sound; each other one has one fault, in the order the check tries them. The list takes the
        // place of the shipped one under its Resources path.
        string[] levels =
        {
            "CREAM&5&4%CREAM&0&0&0|CAME&0&0&1%CARE%0",
            "%CREAM&0&0&0|CAME&0&0&1%CARE%0",
            "CREAM&1&4%CREAM&0&0&0|CAME&0&0&1%CARE%0",
            "CREAM&5&1%CREAM&0&0&0|CAME&0&0&1%CARE%0",
            "CREAM&5&2%CREAM&0&0&0|CAME&0&0&1%CARE%0",
            "CREAM&5&4%%CARE%0",
            "CREAM&5&4%CREAM&0&0%CARE%0",
            "CREAM&5&4%&0&0&0|CAME&0&0&1%CARE%0",
            "CREAM&5&4%CREAM&0&0&0|CAME&0&0&4%CARE%0",
            "CREAM&5&4%CREAM&0&0&0|ERA&0&3&0%CARE%0",
            "CREAM&5&4%CREAM&0&0&0|CAME&0&0&2|MARE&4&0&3%CARE%0",
            "CREAM&5&4%CREAM&0&0&0|CAME&0&0&1%CARE%1",
        };
        EngineHost.RegisterPrefab("Json/UpToServer", new TextAsset(JsonConvert.SerializeObject(levels)));
        Assert.Equal(new[]
        {
            "i:1_word==null", "i:2_w error", "i:3_h error", "i:4_wh error", "i:5_answers error", "i:6_wordsList error",
            "i:7_j:0_word error", "i:8_j:1_xyd error", "i:9_一个方向 error", "i:10_特殊词超过两个", "i:11_HaveMarkWord error",
        }, Check());
        game.Run("quit");
    }
}
