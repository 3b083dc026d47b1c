/*
 * Console entry point: parses option pairs, boots the game host at the given size, then passes
 * each standard-input line to it until it quits or input ends.
 */
using System;

public static class Program
{
    // Options: --android-data FILE, --width N, --height N. Commands come one a line on standard input.
    public static int Main(string[] args)
    {
        string androidData = null;
        int width = 640, height = 1136;
        // Arguments are read in pairs; a trailing option without a value is ignored, and a
        // non-numeric size makes int.Parse throw.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--android-data": androidData = args[i + 1]; break;
                case "--width": width = int.Parse(args[i + 1]); break;
                case "--height": height = int.Parse(args[i + 1]); break;
                default: Console.Error.WriteLine("unknown option: " + args[i]); return 2;
            }
        }
        var host = GameHost.Boot(androidData, width, height);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
            host.Run(line);
        return 0;
    }
}
