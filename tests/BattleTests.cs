/*
 * Plays whole battles the way a player would. Each test opens a battle from the main menu with
 * mode and category clicks, drags across a word's cells, lets time pass with Player.Wait, then
 * checks the rendered Screen text, PreferenceHelper counters, PlayerPrefs and the log. Rush shows
 * one word per round and Survival six, so some tests leave one mode and open the other within the
 * same test. The plays and scores spent in the first battle carry over to the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void StartUsesAPlayAndHidesEachWordOnOneStraightLine()
    {
        StartBattle("SurvivalButton");
        // A fresh store shows three plays on the menu, so starting one battle leaves 2.
        Assert.Equal(2, PreferenceHelper.RemainingPlays);
        Assert.Equal(6, Words.Count);
        foreach (Word word in Words)
        {
            List<LetterSlot> cells = Cells(word);
            Assert.Equal(word.Value.ToUpper(), string.Concat(cells.Select(c => c.GetChar())).ToUpper());
            // The first step between cells gives the word's direction. Each axis moves at most one
            // cell and the step is nonzero, so it is one of the eight neighbour directions. The
            // loop then requires every later cell to follow that same step.
            Vector3 step = cells[1].transform.position - cells[0].transform.position;
            Assert.True(Math.Abs(step.x) <= 1 && Math.Abs(step.y) <= 1 && step.magnitude > 0);
            for (int i = 1; i < cells.Count; i++)
            {
                Assert.Equal(step, cells[i].transform.position - cells[i - 1].transform.position);
            }
            // A newline is appended to Screen so that a clue on the last line still ends in one
            // and matches.
            Assert.Contains(": " + word.Value.ToUpper() + "\n", Screen + "\n");
        }
    }

    [Fact]
    public void FindingAWordMarksItScoresWithTheComboAndInRushStartsANewRound()
    {
        StartBattle("SurvivalButton");
        Word first = Words[0];
        DragWord(first);
        Assert.All(Cells(first), c => Assert.Equal(Scenes.FoundColor, c.backgroundImage.color));
        ClueText clue = Find<BattleSettings>().clueTextArray.First(c => c.word == first);
        Assert.Equal(clue.foundColor, clue.GetComponent<UnityEngine.UI.Text>().color);
        // Across the two finds the score goes from 100 to 300 and the combo from x2 to x3.
        Assert.Contains("ScoreText: 100 x2", Screen);
        DragWord(Words[1]);
        Assert.Contains("ScoreText: 300 x3", Screen);

        // Exit leaves the battle for the word menu and Back reaches the main menu, from where the
        // Rush battle is opened.
        Player.Click("ExitButton");
        Player.Click("BackButton");
        OpenBattle("RushButton");
        Player.Click("StartButton");
        Word rushWord = Words.Single();
        DragWord(rushWord);
        Assert.True(rushWord.Found);
        Assert.Contains("ScoreText: 100 x2", Screen);
        // Finding the only Rush word replaces it at once, so Words already holds a new word,
        // listed as the first clue.
        Assert.NotSame(rushWord, Words.Single());
        Assert.Contains("Clue1: " + Words.Single().Value.ToUpper(), Screen);
    }

    [Fact]
    public void SixFindsInSurvivalRaiseTheLevelAndStartANewRound()
    {
        StartBattle("SurvivalButton");
        PercentageBar timeBar = Find<BattleSettings>().wordTimeBar;
        Assert.Equal(12, timeBar.maxValue);
        // Copied because Words is replaced as soon as the sixth word is found.
        List<Word> round = Words.ToList();
        foreach (Word word in round)
        {
            DragWord(word);
        }
        // Clearing the six words raises the level and the word timer drops from 12 to 11 seconds.
        Assert.Equal(11, timeBar.maxValue);
        Assert.Equal(6, Words.Count);
        Assert.Empty(Words.Select(w => w.Value).Intersect(round.Select(w => w.Value)));
        Assert.All(Words, w => Assert.False(w.Found));
    }

    [Fact]
    public void TheWordTimerCostsHealthAndTheLastHealthEndsTheBattle()
    {
        StartBattle("SurvivalButton");
        DragWord(Words[0]);
        // The find restarts the 12-second timer. At 11.9 seconds health is still 6; 0.2 seconds
        // more run it out, cost one point and drop the combo back to 1.
        Player.Wait(11.9f);
        Assert.Equal(6, Find<BattleSettings>().healthBar.currentValue);
        Player.Wait(0.2f);
        Assert.Equal(5, Find<BattleSettings>().healthBar.currentValue);
        Assert.Equal(1, Status.GetCombo());

        Player.Click("ExitButton");
        Player.Click("BackButton");
        OpenBattle("RushButton");
        Player.Click("StartButton");
        DragWord(Words[0]);
        // 61 seconds are enough for the Rush battle to end. The single find's 100 becomes both the
        // new and the high score.
        Player.Wait(61);
        string screen = Screen;
        Assert.Contains("Open panels: VictoryPanel", screen);
        Assert.Contains("NewScoreText: 100", screen);
        Assert.Contains("HighScoreText: 100", screen);
        Assert.Contains("Grid: hidden", screen);
        // The battle's end stores the Rush best under "rush", counts one game overall and one Rush
        // game, and adds one step to each plays achievement. The score goes to the Rush board,
        // whose scores ShowLeaderboardUI prints to the log.
        Assert.Equal(100, PlayerPrefs.GetInt("rush"));
        Assert.Equal(1, PreferenceHelper.PlayedGames);
        Assert.Equal(1, PreferenceHelper.PlayedRushGames);
        Assert.Contains("Achievement ACHIEVEMENT_ID_RUSH_PLAYS: 1 steps", log.ToString());
        Assert.Contains("Achievement ACHIEVEMENT_ID_PLAYS_100: 1 steps", log.ToString());
        Social.ShowLeaderboardUI();
        Assert.Contains("Leaderboard YOUR_RUSH_LEADERBOARD_ID: 100", log.ToString());
    }

    [Fact]
    public void TheBonusRoundRewardsItsPowerUpWordOrEndsWithNoneWhenItsTimeRunsOut()
    {
        StartBattle("RushButton");
        // Seven Rush finds pass rounds 1 to 7, and the eighth word is a bonus word with a power-up
        // type.
        for (int round = 1; round < 8; round++)
        {
            DragWord(Words.Single());
        }
        Word bonus = Words.Single();
        Assert.NotEqual(WordType.Normal, bonus.wordType);
        // The bonus grid holds only the bonus word's letters, and the clue item is disabled during
        // it.
        Assert.All(Grid(), letter => Assert.Contains(letter, bonus.Value));
        Assert.False(Find<UnityEngine.UI.Button>("ClueItemButton").interactable);
        DragWord(bonus);
        // Finding the bonus word stores its power-up, for 5 items in all, and the next round is
        // normal again.
        Assert.Equal(5, StoredItems());
        Assert.Equal(WordType.Normal, Words.Single().wordType);

        // The word timer's bar is optional; a battle without one still has its bonus rounds.
        Find<BattleSettings>().wordTimeBar = null;
        // Eight more finds bring another bonus word.
        for (int round = 8; round < 16; round++)
        {
            DragWord(Words.Single());
        }
        Assert.NotEqual(WordType.Normal, Words.Single().wordType);
        // After 15.1 seconds the bonus round has timed out unfound: a normal word follows and the
        // stored count stays at 5.
        Player.Wait(15.1f);
        Assert.Equal(WordType.Normal, Words.Single().wordType);
        Assert.Equal(5, StoredItems());
    }

    [Fact]
    public void PauseStopsTheTimersHidesTheGridAndPausesSoundsUntilResume()
    {
        StartBattle("RushButton");
        Player.Wait(1);
        Player.Click("PauseButton");
        // The last sound source is taken after the pause click; it must be paused now and playing
        // again after Resume.
        AudioSource click = Find<SoundManager>().GetComponentsInChildren<AudioSource>().Last();
        string time = Find<BattleSettings>().wordTimeText.text;
        Player.Wait(3);
        // Three paused seconds leave the timer text as it was, while three seconds after Resume
        // change it.
        Assert.Equal(time, Find<BattleSettings>().wordTimeText.text);
        Assert.Contains("Grid: hidden", Screen);
        Assert.Contains("PausePanel", Screen);
        Assert.False(click.isPlaying);

        Player.Click("ResumeButton");
        Assert.True(click.isPlaying);
        // The grid line no longer ends in "hidden".
        Assert.Contains("Grid:\n", Screen);
        Player.Wait(3);
        Assert.NotEqual(time, Find<BattleSettings>().wordTimeText.text);
    }
}
