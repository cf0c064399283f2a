// Stand-in for the Unity player (the host program): entry point; options --data DIR, --lang CODE, --server URL, --country NAME.
using System;
using Player;

/// <summary>
/// Takes option pairs, starts the game, feeds it input lines, sends quit if input ends first.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        PlayerOptions options = new PlayerOptions();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": options.Data = args[i + 1]; break;
                case "--lang": options.Lang = args[i + 1]; break;
                case "--server": options.Server = args[i + 1]; break;
                case "--country": options.Country = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        GamePlayer game = new GamePlayer();
        Console.Write(game.Start(options));
        string line;
        while (game.Running && (line = Console.ReadLine()) != null)
            Console.Write(game.Run(line));
        if (game.Running)
            Console.Write(game.Run("quit"));
        return 0;
    }
}
