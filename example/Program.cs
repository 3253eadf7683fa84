using System;
using System.IO;

/// <summary>
/// The start: begins at the home screen and reads one command a line from standard input.
/// --prefs FILE names the stored preferences; --reply TEXT --port N starts the stand-in server,
/// its reply given encoded as the scripts hold their strings.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer-prefs.txt");
        int port = 18080;
        string reply = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--reply") reply = args[i + 1];
        }
        if (reply != null) new StandInServer(port, Scenes.Decode(reply));
        Start.Boot(prefs);
        Console.Write(Start.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Start.Run(line));
        }
    }
}
