using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// Each test starts the example as a player does: an empty PlayerPrefs store, the scenes built,
/// MainMenu loaded. A test fails if an exception was printed on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "word-search-tests"));
    }

    protected GameTest()
    {
        Host.Reset();
        Console.SetOut(log);
        Scenes.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Xunit.Assert.DoesNotContain("Error:", log.ToString());
    }

    protected static string Screen => Player.Show();

    protected static T Find<T>() => Host.SceneObjects().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    protected static T Find<T>(string name) => Player.Find(name).GetComponent<T>();

    protected static GameStatus Status => GameController.GetGameController().GetGameStatus();

    protected static List<Word> Words => BattleController.Instance.GetWords();

    /// <summary>Opens the master category's battle in the mode that the main menu's button names.</summary>
    protected static void OpenBattle(string modeButton)
    {
        Player.Click(modeButton);
        Player.Click("MasterButton");
    }

    protected static void StartBattle(string modeButton)
    {
        OpenBattle(modeButton);
        Player.Click("StartButton");
    }

    /// <summary>The stored clue, time, shuffle and skip items together.</summary>
    protected static int StoredItems() => PreferenceHelper.RemainingClueItems + PreferenceHelper.RemainingTimeItems
        + PreferenceHelper.RemainingShuffleItems + PreferenceHelper.RemainingSkipItems;

    /// <summary>The word's cells in the current grid, in the order the word reads.</summary>
    protected static List<LetterSlot> Cells(Word word)
    {
        List<LetterSlot> cells = word.LetterSlots.ToList();
        if (!string.Concat(cells.Select(c => c.GetChar())).Equals(word.Value, StringComparison.OrdinalIgnoreCase))
        {
            cells.Reverse();
        }
        return cells;
    }

    protected static void Drag(LetterSlot from, LetterSlot to)
    {
        Player.Drag(from.transform.position.x, from.transform.position.y, to.transform.position.x, to.transform.position.y);
    }

    protected static void DragWord(Word word)
    {
        List<LetterSlot> cells = Cells(word);
        Drag(cells[0], cells[cells.Count - 1]);
    }

    protected static List<string> Grid()
    {
        return Find<GridController>().objectGird.SelectMany(row => row).Select(o => o.GetComponent<LetterSlot>().GetChar()).ToList();
    }
}
