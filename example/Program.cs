// The example host: builds the scenes, loads MainMenu, then reads one command a line from
// standard input (show, click, toggle, slide, drag, tap, wait) and prints the log as it comes.
// At the end of input it quits as Unity's player does, saving PlayerPrefs.
using System;
using StandIn;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Player.Run(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        Host.Quit();
    }
}
