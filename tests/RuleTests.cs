/*
 * Checks rules apart from menu flow: BattleStats' speed and word count per level, the order
 * SortAlphabetLength gives, which drags count as a find, how a LetterSlot picks its colour, and
 * how PreferenceHelper reads stored bools and the plays end time. The first two tests build
 * objects directly; the others go through a battle or PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void BattleStatsSpeedAndWordCountFollowTheLevel()
    {
        BattleStats stats = new BattleStats();
        // Speed settles at 8, while the word count keeps falling past zero: level 11 gives 0 and
        // level 13 gives -1.
        var expected = new Dictionary<int, (int speed, int words)> { [1] = (12, 6), [3] = (11, 5), [4] = (10, 5), [11] = (8, 0), [13] = (8, -1) };
        foreach (var level in expected)
        {
            stats.SetCurrentLevel(level.Key);
            Assert.Equal(level.Value, (stats.GetSpeed(), stats.getLeveledWordCount()));
        }
    }

    [Fact]
    public void WordsSortLongestFirstThenAlphabetically()
    {
        // Each word is built padded with spaces, and Value is expected without them. Sorting puts
        // the five-letter words first, then the four-letter word, then the three-letter ones, each
        // group alphabetical.
        List<Word> words = new[] { "cat", "horse", "ant", "zebra", "lion" }.Select(w => new Word(" " + w + " ")).ToList();
        words.Sort(new SortAlphabetLength());
        Assert.Equal(new[] { "horse", "zebra", "lion", "ant", "cat" }, words.Select(w => w.Value));
    }

    [Fact]
    public void ADragFindsOnlyAStraightRunReadInTheWordsOrder()
    {
        StartBattle("RushButton");
        Word word = Words.Single();
        List<LetterSlot> cells = Cells(word);
        // Dragging from the last cell to the first reads the word backwards and must not find it.
        Drag(cells[cells.Count - 1], cells[0]);
        Vector3 start = cells[0].transform.position;
        // The bent point is one column and two rows from the first cell, with signs chosen to stay
        // on the grid. That offset is no straight grid direction, so nothing may be selected, even
        // while the button is held.
        Vector3 bent = start + new Vector3(start.x < 2 ? 1 : -1, start.y < 1 ? 2 : -2, 0);
        Host.SetMouse(start, true);
        Host.Frame(Player.FrameTime);
        Host.SetMouse(bent, true);
        Host.Frame(Player.FrameTime);
        Assert.DoesNotContain("[selected]", Screen);
        Host.SetMouse(bent, false);
        Host.Frame(Player.FrameTime);
        Assert.False(word.Found);
        // Neither drag finds the word, so the score stays 0.
        Assert.Equal(0, Status.GetCurrentScore());
        Assert.DoesNotContain("[selected]", Screen);
    }

    [Fact]
    public void ALetterSlotShowsSelectedOverHighlightedOverFound()
    {
        OpenBattle("RushButton");
        GameObject letter = (GameObject)UnityEngine.Object.Instantiate(Find<GridController>().letterPrefab, Vector3.zero, Quaternion.identity);
        LetterSlot slot = letter.GetComponent<LetterSlot>();
        // The colour follows a priority: selected, then highlighted, then found. Marking the slot
        // found again clears its highlight.
        slot.Found = true;
        Assert.Equal(slot.foundColor, slot.backgroundImage.color);
        slot.Highlight = true;
        Assert.Equal(slot.highlightedColor, slot.backgroundImage.color);
        slot.Selected = true;
        Assert.Equal(slot.selectedColor, slot.backgroundImage.color);
        slot.Selected = false;
        slot.Found = true;
        Assert.False(slot.Highlight);
        Assert.Equal(slot.foundColor, slot.backgroundImage.color);

        Word word = new Word("cat");
        word.LetterSlots.Add(slot);
        // A word's Highlight reaches its slots, and finding the word clears the word's highlight.
        word.Highlight = true;
        Assert.True(slot.Highlight);
        word.Found = true;
        Assert.False(word.Highlight);
    }

    [Fact]
    public void StoredBoolsAndThePlaysEndTimeReadBack()
    {
        Assert.True(PreferenceHelper.MusicEnabled);
        // A stored 2 does not read as enabled, and false is written as 0.
        PlayerPrefs.SetInt("music", 2);
        Assert.False(PreferenceHelper.MusicEnabled);
        PreferenceHelper.SfxEnabled = false;
        Assert.Equal(0, PlayerPrefs.GetInt("sfx"));

        // With nothing stored, the end time reads as about now. A UTC time reads back equal and
        // still UTC, and ResetPlaysTimer sets it to about now again.
        Assert.InRange(PreferenceHelper.PlaysEndTime, DateTime.Now.AddSeconds(-5), DateTime.Now);
        DateTime end = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
        PreferenceHelper.PlaysEndTime = end;
        Assert.Equal(end, PreferenceHelper.PlaysEndTime);
        Assert.Equal(DateTimeKind.Utc, PreferenceHelper.PlaysEndTime.Kind);
        PreferenceHelper.ResetPlaysTimer();
        Assert.InRange(PreferenceHelper.PlaysEndTime, DateTime.Now.AddSeconds(-5), DateTime.Now);
    }
}
