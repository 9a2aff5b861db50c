/*
 * Rush variant of the battle: each grid holds one word, the player has one health point, and every
 * found normal word ends the round and loads the next. SetupStartScreen lowers maxPlayerHealth,
 * and LoadNewBattle then copies that value into playerHealth, so a single clock timeout ends the
 * battle. The clue, time and heal items are enabled only when a rule text is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class RushMode : BattleController {

	protected override void SetupStartScreen ()
	{
		base.SetupStartScreen ();
		battleSettings.maxPlayerHealth = 1;

		if (battleSettings.battleMenuController != null && battleSettings.battleMenuController.ruleText != null) {
			battleSettings.battleMenuController.ruleText.text = "Find as many words as possible within 60 seconds.";

			if (battleSettings.itemManager != null) {

				battleSettings.itemManager.clueEnabled = true;
				battleSettings.itemManager.timeEnabled = true;
				battleSettings.itemManager.healEnabled = true;
			}
		}
	}

	protected override void HandelFoundWord(){
		base.HandelFoundWord ();
		// Every normal word completes a round, which also moves the bonus-round schedule forward.
		RoundComplete ();
	}

	protected override void ResetWords()
	{
		base.ResetWords ();

		words = new List<Word> ();

		foreach (ClueText ct in battleSettings.clueTextArray) {
			ct.word = null;
		}

		//Add random word to word list
		Word word = null;

		// In a bonus round, the grid's single word is a power-up word instead of one drawn from
		// the file.
		if (bonusRound) {
			word = GetBounsWord ();
		} else {
			word = GetRandomWord ();
		}
			
		words.Add (word);

		//Add words to clue words.
		int index = 0;
		foreach (Word wordToValue in words) {
			if (index < battleSettings.clueTextArray.Length) {
				battleSettings.clueTextArray [index].word = wordToValue;
			}
			index++;
		}


		// In a bonus round, only the bonus word's letters are offered to the grid.
		if (bonusRound) {
			List<char> charToUse = new List<char> ();

			foreach (char ch in word.Value) {
				charToUse.Add (ch);
			}

			battleSettings.gridController.SetAvailableLetters (charToUse);
		} else {
			battleSettings.gridController.SetAvailableLetters (null);
		}

		//Sort words by length.
		SortAlphabetLength sortAlphabetLength = new SortAlphabetLength ();
		words.Sort (sortAlphabetLength);
	}
}
