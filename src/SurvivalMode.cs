/*
 * Survival variant: each grid holds targetWordCount words, every found word refills the clock, and
 * finding all of them raises the level. A new level sets a fresh clock length from BattleStats and
 * loads the next round. Power-up words in bonus rounds bypass HandelFoundWord, so they never count
 * toward wordsFound.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalMode : BattleController {

	private int wordsFound = 0;

	private int targetWordCount = 6;

	BattleStats battleStats = new BattleStats();

	protected override void SetupStartScreen(){
		base.SetupStartScreen ();

		// The clock length comes from the current BattleStats level.
		attackMaxTime = battleStats.GetSpeed();

		if (battleSettings.battleMenuController != null && battleSettings.battleMenuController.ruleText != null) {
			battleSettings.battleMenuController.ruleText.text = "Find words to reset the clock. If the clock reaches zero, six times, it's Game Over.";

			if (battleSettings.itemManager != null) {

				battleSettings.itemManager.clueEnabled = true;
				battleSettings.itemManager.timeEnabled = true;
				battleSettings.itemManager.healEnabled = true;
			}
		}
	}

	protected override void HandelFoundWord(){
		base.HandelFoundWord ();
		wordsFound ++;
		attackCounter = attackMaxTime;

		// With targetWordCount at 6, the sixth word found triggers the level-up. ResetWords also
		// resets wordsFound whenever the grid is replaced, for example by a skip.
		if (wordsFound == targetWordCount) {
			AllWordsFound ();
		}
	}

	/// <summary>
	/// All words on the grid have been found.
	/// </summary>
	protected void AllWordsFound(){

		battleStats.SetCurrentLevel(battleStats.GetCurrentLevel() + 1);
		// The new clock length is applied to the bar's maximum before RoundComplete builds the
		// next grid.
		attackMaxTime = battleStats.GetSpeed ();

		if (battleSettings.wordTimeBar != null) {
			battleSettings.wordTimeBar.SetMaxValue (attackMaxTime);
		}

		wordsFound = 0;
		RoundComplete ();
	}

	protected override void ResetWords()
	{
	     //Add words to the current word list.
		words = new List<Word> ();
		wordsFound = 0;

		foreach (ClueText ct in battleSettings.clueTextArray) {
			ct.word = null;
		}

		if (bonusRound) {
			words.Add (GetBounsWord ());
		} else {
			for (var count = 0; count < targetWordCount; count++) {
				words.Add (GetRandomWord ());
			}
		}

		//Add words to clue words.
		int index = 0;
		foreach (Word word in words) {
			// Words beyond the number of clue slots get no clue text.
			if (index < battleSettings.clueTextArray.Length) {
				battleSettings.clueTextArray [index].word = word;
			}
			index++;
		}


		if (bonusRound) {
			List<char> charToUse = new List<char> ();

			foreach (char ch in words [0].Value) {
				charToUse.Add (ch);
			}

			battleSettings.gridController.SetAvailableLetters (charToUse);
		} else {
			battleSettings.gridController.SetAvailableLetters (null);
		}

		//Sort words by length.
		SortAlphabetLength sortAlphabetLength = new SortAlphabetLength ();
		// Sorting happens after the clue slots are filled, so slot order follows the order the
		// words were picked, not their length.
		words.Sort (sortAlphabetLength);
	}
}
