using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the player, on a fresh data folder and the local server, as a user would.
public static class TestGame
{
    static LocalServer server;

    public static string NewDataFolder()
    {
        return Path.Combine(Path.GetTempPath(), "wordgame-test-" + Guid.NewGuid().ToString("N"));
    }

    // A new player who has done the first words' tutorial (TutorialTests has it), which hides the hint button.
    public static string NewDataFolderPastFirstWords()
    {
        string data = NewDataFolder();
        SetPref(data, "WORD_1", 1);
        return data;
    }

    public static GamePlayer Start(string data, string country = "United States")
    {
        // Every user of type 2 (ad plan A), not split between the plans by their ids; today's daily the first one.
        if (server == null)
            server = new LocalServer { UserType = 2, DailyFrom = DateTime.Today };
        server.Country = country;
        return StartOn(server.Url, data);
    }

    // A player on another server than TestGame's own, what the game prints going to log if given.
    public static GamePlayer StartOn(string url, string data, TextWriter log = null)
    {
        GamePlayer game = new GamePlayer();
        Assert.Equal("", game.Start(new PlayerOptions { Data = data, Server = url, Log = log ?? TextWriter.Null }));
        return game;
    }

    // A server of its own, on a fresh folder (its first user is 100001), with these extra levels per language index,
    // this shop config change and these fixes.
    public static LocalServer Server(string extraLevels, string shopConfig, string shopFixes, out string folder)
    {
        folder = NewDataFolder();
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "server.json"), "{\"country\":\"United States\",\"extraLevels\":" + extraLevels + ",\"shopConfig\":" + shopConfig + ",\"shopFixes\":" + shopFixes + "}");
        return new LocalServer(folder, Path.Combine(AppContext.BaseDirectory, "Resources", "Json")) { Log = line => { } };
    }

    // A returning player: a first start caches the server's pack (the bundled 15 levels and 3 more), then a later
    // start with MaxLevel22 and CurrLevel22 set, on the main menu with today's reward claimed. Prefs set before
    // stay.
    public static GamePlayer StartLater(string data, int maxLevel, int currLevel = 0)
    {
        Start(data).Run("quit");
        SetPref(data, "MaxLevel22", maxLevel);
        SetPref(data, "CurrLevel22", currLevel);
        GamePlayer game = Start(data);
        Assert.Equal("", game.Run("tap PopUpDailyRewardUI.OnPressReceiveHandler"));
        return game;
    }

    // Edits the prefs file of a data folder while the game is not running (of a new folder too).
    public static void SetPref(string data, string key, int value)
    {
        string file = Path.Combine(data, "playerprefs.json");
        Directory.CreateDirectory(data);
        JObject prefs = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        prefs[key] = value;
        File.WriteAllText(file, prefs.ToString());
    }

    // The board's rows on the play screen, joined by "|".
    public static string Board(GamePlayer game)
    {
        return string.Join("|", game.Run("screen").Split('\n').Where(x => x.StartsWith("board: ")).Select(x => x.Substring(7)));
    }

    // The pan's letters in alphabetical order, a masked one in lower case.
    public static string Pan(GamePlayer game)
    {
        string pan = game.Run("screen").Split('\n').First(x => x.StartsWith("pan: "));
        return new string(pan.Substring(5).Replace(" ", "").OrderBy(c => char.ToUpper(c)).ToArray());
    }
}
