// The host's input and screen for the example: the commands a player gives, each run through the
// stand-in's frames, mouse and UI components, and `show`, which prints what the screen holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const float FrameTime = 1f / 60;

    /// <summary>
    /// Splits a line into a command and its arguments and returns the text to print, which is empty
    /// when there is nothing to report. A blank line returns empty, and an unknown first word falls
    /// past the switch to the usage line.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        // A missing argument throws IndexOutOfRangeException from words[n], and a non-numeric one
        // throws FormatException from Number. Both become the Bad command reply; for example
        // "slide MusicSlider" with no value fails on words[2].
        try
        {
            switch (words[0])
            {
                case "show":
                    return Show();
                case "click":
                    // Click, Toggle and Slide advance a frame even when the control is missing,
                    // and the reply only tells found apart from not found.
                    return Click(words[1]) ? string.Empty : "No button to press: " + words[1];
                case "toggle":
                    return Toggle(words[1]) ? string.Empty : "No toggle: " + words[1];
                case "slide":
                    return Slide(words[1], Number(words[2])) ? string.Empty : "No slider: " + words[1];
                case "drag":
                    Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                    return string.Empty;
                case "tap":
                    Tap();
                    return string.Empty;
                case "wait":
                    Wait(Number(words[1]));
                    return string.Empty;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "Bad command: " + line;
        }
        return "Commands: show, click NAME, toggle NAME, slide NAME VALUE, drag X1 Y1 X2 Y2, tap, wait SECONDS";
    }

    /// <summary>
    /// Invariant culture makes a value such as 0.5 parse the same way whatever the machine's locale
    /// is.
    /// </summary>
    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The active object called NAME, or PARENT/NAME.</summary>
    public static GameObject Find(string name)
    {
        // Takes the first match in Host.SceneObjects order. The PARENT/NAME form checks only the
        // direct parent's name, so Canvas/BackButton matches but a path through a grandparent does
        // not.
        return Host.SceneObjects().FirstOrDefault(o => o.activeInHierarchy &&
            (o.name == name || (o.transform.parent != null && o.transform.parent.gameObject.name + "/" + o.name == name)));
    }

    private static T Control<T>(string name) where T : Selectable
    {
        // Gives null when the object is missing or has no T. A control that isn't interactable is
        // also turned into null, so every command treats it as absent.
        T control = Find(name)?.GetComponent<T>();
        return control != null && control.interactable ? control : null;
    }

    /// <summary>Presses the Button on NAME as a tap would; not when it isn't interactable.</summary>
    public static bool Click(string name)
    {
        Button button = Control<Button>(name);
        // The listeners are invoked directly, with no pointer event, and the frame after lets
        // anything they start, such as a scene load, go ahead.
        button?.onClick.Invoke();
        Wait(FrameTime);
        // "is null" tests the actual reference and does not go through the engine's overloaded
        // equality.
        return !(button is null);
    }

    public static bool Toggle(string name)
    {
        Toggle toggle = Control<Toggle>(name);
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
        Wait(FrameTime);
        return !(toggle is null);
    }

    public static bool Slide(string name, float value)
    {
        Slider slider = Control<Slider>(name);
        if (slider != null)
        {
            slider.value = value;
        }
        Wait(FrameTime);
        return !(slider is null);
    }

    /// <summary>Presses on one grid cell, moves to another and releases, a frame each.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        // Takes three frames: press at the start point, hold while moving to the end point, then
        // release there. A frame follows each SetMouse, so the game sees each state once.
        Host.SetMouse(new Vector3(x1, y1, 0), true);
        Host.Frame(FrameTime);
        Host.SetMouse(new Vector3(x2, y2, 0), true);
        Host.Frame(FrameTime);
        Host.SetMouse(new Vector3(x2, y2, 0), false);
        Host.Frame(FrameTime);
    }

    public static void Tap()
    {
        // Presses and releases wherever the mouse was left, for example at the end point of the
        // last drag.
        Host.SetMouse(Input.mousePosition, true);
        Host.Frame(FrameTime);
        Host.SetMouse(Input.mousePosition, false);
        Host.Frame(FrameTime);
    }

    /// <summary>Frames of 1/60 s; a scene loaded at the end is shown, so its first frame runs too.</summary>
    public static void Wait(float seconds)
    {
        // Rounds the seconds to whole frames, with a minimum of one. "wait 0.5" gives 30 frames,
        // and "wait 0" or "wait 0.001" still gives 1.
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        bool loaded = false;
        for (int i = 0; i < frames; i++)
        {
            loaded = Host.Frame(FrameTime);
        }
        // Only the load flag from the last counted frame matters. Frames then go on while each one
        // reports a load, so a newly loaded scene has run its first frame before the command
        // returns.
        while (loaded)
        {
            loaded = Host.Frame(FrameTime);
        }
    }

    /// <summary>The scene, the open panels, each active Text by its object's name, and the grid.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        GameObject[] live = Host.SceneObjects().Where(o => o.activeInHierarchy).ToArray();
        screen.AppendLine("Scene: " + SceneManager.GetActiveScene().name);
        // A panel counts as open when its Animator's Visible bool is true, which is the flag
        // Scenes.NewPanel sets.
        IEnumerable<string> panels = live.Where(o => o.GetComponent<Animator>() != null && o.GetComponent<Animator>().GetBool("Visible")).Select(o => o.name);
        screen.AppendLine("Open panels: " + string.Join(", ", panels));
        foreach (GameObject o in live)
        {
            Text text = o.GetComponent<Text>();
            // Empty Texts are left out. Letters inside grid cells are skipped here and printed in
            // the grid rows instead.
            if (text != null && text.text.Length > 0 && !InGrid(o))
            {
                screen.AppendLine("  " + o.name + ": " + text.text);
            }
        }
        // Uses the first active GridController in scene order.
        GridController grid = live.Select(o => o.GetComponent<GridController>()).FirstOrDefault(g => g != null);
        if (grid != null && grid.objectGird.Count > 0)
        {
            // Whether the grid is drawn is judged by its first cell alone; when the grid is
            // hidden, only the heading is printed.
            bool shown = grid.objectGird[0][0] != null && grid.objectGird[0][0].activeInHierarchy;
            screen.AppendLine(shown ? "Grid:" : "Grid: hidden");
            foreach (List<GameObject> row in shown ? grid.objectGird : new List<List<GameObject>>())
            {
                screen.AppendLine("  " + string.Join(" ", row.Select(Cell)));
            }
        }
        // TrimEnd drops the final line break that AppendLine leaves.
        return screen.ToString().TrimEnd();
    }

    private static bool InGrid(GameObject o)
    {
        // Starts at the object itself, so a cell counts, and so does every Text beneath it.
        for (Transform t = o.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<LetterSlot>() != null)
            {
                return true;
            }
        }
        return false;
    }

    private static string Cell(GameObject cell)
    {
        LetterSlot slot = cell.GetComponent<LetterSlot>();
        Vector3 at = cell.transform.position;
        string state = string.Empty;
        // Alpha is forced to 1, so a faded background still matches. The checks run selected, then
        // highlighted, then found, so a colour equal to more than one of them reports the first.
        Color colour = slot.backgroundImage.color;
        colour.a = 1;
        if (colour.Equals(slot.selectedColor))
        {
            state = "[selected]";
        }
        else if (colour.Equals(slot.highlightedColor))
        {
            state = "[highlighted]";
        }
        else if (colour.Equals(slot.foundColor))
        {
            state = "[found]";
        }
        // For example, a slot showing A at world position (1.4, -2.6) with the found colour prints
        // A(1,-3)[found].
        return slot.uiText.text + "(" + Mathf.Round(at.x) + "," + Mathf.Round(at.y) + ")" + state;
    }
}
