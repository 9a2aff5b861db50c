/*
 * Runs one word-finding battle. It loads the word list, fills the grid each round through the
 * virtual ResetWords, counts down an attack timer every frame, and applies damage, scoring and
 * power-up items. A mode subclass supplies SetupStartScreen and ResetWords, and may extend
 * found-word handling. InitSettings must run before LoadNewBattle because nearly every step reads
 * battleSettings. Score, combo and the over and paused flags live on the shared game status, while
 * item counts persist in PreferenceHelper. Every battleSettings.bonusRound-th round is a bonus
 * round that shows a single power-up word on a short timer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//Main class for battle
public class BattleController :  MonoBehaviour {

	public float startTime;

	public float endTime;

	#region ItemVariables

	/// <summary>
	/// Each string in POWER_UP_STRING_ARRAY needs a matching branch in GetBounsWord to receive its
	/// power-up WordType.
	/// </summary>
	protected static string TIME_WORLD = "TIME";
	protected static string SHUFFLE_WORLD = "SHUFFLE";
	protected static string CLUE_WORLD = "REVEAL";
	protected static string SKIP_WORLD = "SKIP";
	protected static List<string> POWER_UP_STRING_ARRAY = new List<string>{TIME_WORLD, SHUFFLE_WORLD, CLUE_WORLD, SKIP_WORLD};

	#endregion

	//File to load
	public static string WORD_FILE_TO_LOAD = "master";
	#region Battle Variables

	//battle variables
	protected int roundCount = 1;

	/// <summary>
	/// LoadNewBattle overwrites this from battleSettings.maxPlayerHealth, and each timeout lowers
	/// it by one.
	/// </summary>
	protected int playerHealth = 6;

	protected float attackMaxTime = 60;

	/// <summary>
	/// Seconds left before the next hit. It counts down only outside bonus rounds and is refilled
	/// to attackMaxTime after each hit.
	/// </summary>
	protected float attackCounter = 60;

	protected bool bonusRound;

	protected float maxBonusAttackCounter = 15;

	/// <summary>
	/// Separate countdown used only while bonusRound is set. When it reaches zero the bonus round
	/// ends without damage.
	/// </summary>
	protected float bonusAttackCounter = 15;

	#endregion

	//current words on the grid
	protected List<Word> words = new List<Word>();

	//words that are not being shown on the screen yet
	public List<string> openWords = new List<string>();

	protected BattleSettings battleSettings;

	/// <summary>
	/// Assigned in Start, so it is still null during Awake. ItemController checks it before
	/// forwarding button clicks.
	/// </summary>
	public static BattleController Instance;

	private bool timerPaused = false;

	/// <summary>
	/// Inits the settings for the battle
	/// </summary>
	/// <param name="battleSettings">Battle settings.</param>
	public virtual void InitSettings (BattleSettings battleSettings)
	{
		this.battleSettings = battleSettings;
		UseSettings ();
		SetupStartScreen ();
	}

	protected virtual void SetupStartScreen()
	{
		
	}

    /// <summary>
    /// Seconds left in the timer freeze. Every assignment to PauseTimer reloads it from
    /// battleSettings.timerPauseTimer.
    /// </summary>
    private float timerPausedCounter = 1f;

    public bool PauseTimer
    {
        get
        {
            return timerPaused;
        }
        set
        {
            // The tick sound plays only on a change from false to true, but the counter is
            // refilled on any assignment, including setting false.
            if(timerPaused == false && value == true)
            {
                SoundManager.GetInstance().PlayNameSound("sfxClockTick", battleSettings.timerPauseTimer);
            }

            timerPausedCounter = battleSettings.timerPauseTimer;
            timerPaused = value;
        }
    }

	/// <summary>
	/// battleSettings may still be null here, which is why UseSettings checks it before use.
	/// </summary>
	void Awake(){

		UseSettings ();
		InitAwake ();
	}

	public GridController GetGridController(){
		return battleSettings.gridController;
	}

	void Start(){
		InitStart ();
		Instance = this;
	}

	protected virtual void InitAwake(){
		if (GameController.GetGameController ().GetGameStatus ().gameStarted) {
			StartBattle ();
		}
	}

	/// <summary>
	/// startTime is the reference point for GetBattleTime.
	/// </summary>
	public void StartBattle(){
		LoadNewBattle ();
		startTime = Time.time;
	}

	protected virtual void UseSettings(){
		if (battleSettings != null) {
			battleSettings.gridController.battleController = this;
		}
	}
	/// <summary>
	/// Loads a new battle
	/// </summary>
	public void LoadNewBattle ()
	{
		// Refills openWords from the file so that each new battle starts with the full list again.
		LoadWordFile ();
        GameController.GetGameController ().GetGameStatus ().SetCurrentScore (0);
		GameController.GetGameController ().GetGameStatus ().SetCombo (1);
		GameController.GetGameController ().GetGameStatus ().isBattleOver = false;
		GameController.GetGameController ().GetGameStatus ().isGameOver = false;
		GameController.GetGameController ().GetGameStatus ().isPaused = false;
		// The clock and health are reset before StartNewRound so the first grid begins with a full
		// timer.
		attackCounter = attackMaxTime;
		if (battleSettings.wordTimeBar != null) {
			battleSettings.wordTimeBar.SetMaxValue (attackMaxTime);
		}
		playerHealth = battleSettings.maxPlayerHealth;
		if (battleSettings.healthBar != null) {
			battleSettings.healthBar.SetMaxValue (battleSettings.maxPlayerHealth);
			battleSettings.healthBar.SetCurrentValue (playerHealth);
		}
	    StartNewRound ();
	}

	protected virtual void InitStart(){
		
	}

	/// <summary>
	/// Gets the words setup for the battle.
	/// </summary>
	/// <returns>The words.</returns>
	public List<Word> GetWords(){
		return words;
	}

	/// <summary>
	/// Resets the words.
	/// </summary>
	protected virtual void ResetWords(){
		
	}

	/// <summary>
	/// Check for round is complelte.
	/// </summary>
	protected void RoundComplete(){
		roundCount++;
		StartNewRound ();
	}

	/// <summary>
	/// Starts the new round.
	/// </summary>
	protected void StartNewRound(){

	
		// With bonusRound set to 8, rounds 8, 16 and 24 start bonus rounds, and round 9 ends a
		// bonus that is still active. A setting of zero makes the remainder throw.
		if (roundCount % battleSettings.bonusRound == 0) {
			StartBonusRound ();
		} else {
			if (bonusRound) {
				EndBonusRound ();
			}
		}
			
		// ResetWords chooses the words first (a single power-up word during a bonus round), and
		// then the grid is rebuilt from them.
		ResetWords ();
		battleSettings.gridController.ReloadGrid ();
	}

	/// <summary>
	/// Starts the bonus round.
	/// </summary>
	protected void StartBonusRound(){
		SoundManager.GetInstance ().PlayNameSound ("sfxBonus");
		bonusRound = true;
		// Only the bonus clock is refilled. attackCounter keeps its value and resumes once the
		// bonus ends.
		bonusAttackCounter = maxBonusAttackCounter;
		if (battleSettings.wordTimeBar != null) {
			battleSettings.wordTimeBar.SetMaxValue (maxBonusAttackCounter);
			battleSettings.wordTimeBar.SetCurrentValue (bonusAttackCounter);
		}
	}

	/// <summary>
	/// Ends the bonus round.
	/// </summary>
	protected void EndBonusRound(){
        SoundManager.GetInstance().PlayNameSound("sfxTimeOut");
        bonusRound = false;
		if (battleSettings.wordTimeBar != null) {
			battleSettings.wordTimeBar.SetMaxValue (attackMaxTime);
			battleSettings.wordTimeBar.SetCurrentValue (attackCounter);
		}
		// The grid is rebuilt with normal words straight away, and roundCount does not advance.
		ResetWords ();
		battleSettings.gridController.ReloadGrid ();
	}

	protected Word GetBounsWord(){

        Word newWord = new Word();
        // Random.Range with int arguments excludes the upper bound, so each of the four entries
        // can be picked.
        newWord.Value = POWER_UP_STRING_ARRAY[Random.Range(0, POWER_UP_STRING_ARRAY.Count)];

        if (newWord.Value == TIME_WORLD) {
			newWord.wordType = WordType.Time;
		} else if (newWord.Value == SHUFFLE_WORLD) {
			newWord.wordType = WordType.Shuffle;
		} else if (newWord.Value == CLUE_WORLD) {
			newWord.wordType = WordType.Clue;
		} else if (newWord.Value == SKIP_WORLD) {
			newWord.wordType = WordType.Skip;
		}

		return newWord;
	}

	void Update(){
		DoUpdate ();
		UpdateUI ();
	}

	protected virtual void UpdateUI(){

		endTime = Time.time;

		if (battleSettings.scoreText != null) {
			if (battleSettings.showCombo) {
				battleSettings.scoreText.text = GameController.GetGameController().GetGameStatus().GetCurrentScore().ToString() + " x" + GameController.GetGameController().GetGameStatus().GetCombo().ToString();
			} else {
				battleSettings.scoreText.text = GameController.GetGameController().GetGameStatus().GetCurrentScore().ToString();
			}
		}

		if (battleSettings.healthBar != null) {
			battleSettings.healthBar.SetCurrentValue (playerHealth);
		}

		if (battleSettings.wordTimeBar != null) {
			if (bonusRound) {
				battleSettings.wordTimeBar.SetCurrentValue (bonusAttackCounter);
			} else {
				battleSettings.wordTimeBar.SetCurrentValue (attackCounter);
			}

			// The bar is paused during a timer freeze or a bonus round.
			if (timerPaused || bonusRound)
				battleSettings.wordTimeBar.Pause ();
			else
				battleSettings.wordTimeBar.Resume ();
			
				
		}
		if (battleSettings.wordTimeText != null) {

			if (bonusRound) {
				battleSettings.wordTimeText.text = bonusAttackCounter.ToString ("N0");
			} else {
				battleSettings.wordTimeText.text = attackCounter.ToString ("N0");
			}
		}
		if (battleSettings.timeItemText)
			battleSettings.timeItemText.text = "" + PreferenceHelper.RemainingTimeItems;
		if (battleSettings.shuffleItemText)
			battleSettings.shuffleItemText.text = "" + PreferenceHelper.RemainingShuffleItems;
		if (battleSettings.clueItemText)
			battleSettings.clueItemText.text = "" + PreferenceHelper.RemainingClueItems;
		if (battleSettings.skipItemText)
			battleSettings.skipItemText.text = "" + PreferenceHelper.RemainingSkipItems;

		// Each item button is disabled when its stored count is zero or a bonus round is running.
		// The Use methods below do not check the counts themselves.
		if (battleSettings.timeButton != null && (PreferenceHelper.RemainingTimeItems == 0 || bonusRound)) {
			battleSettings.timeButton.interactable = false;
		} else if (battleSettings.timeButton != null) {
			battleSettings.timeButton.interactable = true;
		}

		if (battleSettings.shuffleButton != null && (PreferenceHelper.RemainingShuffleItems == 0 || bonusRound)) {
			battleSettings.shuffleButton.interactable = false;
		} else if (battleSettings.shuffleButton != null) {
			battleSettings.shuffleButton.interactable = true;
		}

		if (battleSettings.clueButton != null && (PreferenceHelper.RemainingClueItems == 0 || bonusRound)) {
			battleSettings.clueButton.interactable = false;
		} else if (battleSettings.clueButton != null) {
			battleSettings.clueButton.interactable = true;
		}

		if (battleSettings.skipButtom != null && (PreferenceHelper.RemainingSkipItems == 0 || bonusRound)) {
			battleSettings.skipButtom.interactable = false;
		} else if (battleSettings.skipButtom != null) {
			battleSettings.skipButtom.interactable = true;
		}
	}

	protected virtual void DoUpdate(){

        //if timer pause has time remaining then return
        if (timerPaused)
        {
            // During a freeze both attack counters stand still, and the early return also skips
            // the game-state checks. With timerPauseTimer at 5, the clock stops for five seconds.
            timerPausedCounter -= Time.deltaTime;

            if (timerPausedCounter <= 0)
            {
                timerPaused = false;
            }

            return;
        }

		// The counters run only while a battle has started and is not paused, over or lost.
		if (!GameController.GetGameController ().GetGameStatus ().isGameOver && !GameController.GetGameController ().GetGameStatus().isPaused && !GameController.GetGameController ().GetGameStatus().isBattleOver && GameController.GetGameController ().GetGameStatus().gameStarted) {
			if (!bonusRound) {
				attackCounter -= Time.deltaTime;
				// DealDamageToPlayer refills attackCounter, so a single timeout costs one health
				// point rather than one per frame.
				if (attackCounter <= 0) {
					DealDamageToPlayer ();
				}
			} else {
				bonusAttackCounter -= Time.deltaTime;
				if (bonusAttackCounter <= 0) {
					EndBonusRound ();
				}
			}
		}
	}
		
	/// <summary>
	/// Normal words score through the overridable HandelFoundWord. Any other type grants its item
	/// and ends the bonus round.
	/// </summary>
	public void WordFound (Word word, GameObject highlight)
	{
		word.Found = true;
		if (word.wordType == WordType.Normal) {
			HandelFoundWord ();
		} else {
			HandlePowerupWords (word);
		}
	}

	protected virtual void HandelFoundWord(){

		int currentScore = GameController.GetGameController ().GetGameStatus ().GetCurrentScore ();
		int combo = GameController.GetGameController ().GetGameStatus ().GetCombo ();

		// Points are scaled by the combo before it is raised. For example, pointsPerWord 100 at
		// combo 3 gives 300, and the combo becomes 4.
		int pointsEarned = battleSettings.pointsPerWord * combo;

		// With a null start object, ShowPointsEarned does not create a popup.
		ShowPointsEarned (pointsEarned, null);

		GameController.GetGameController ().GetGameStatus ().SetCurrentScore (currentScore + pointsEarned);
		GameController.GetGameController ().GetGameStatus ().SetCombo (combo + 1);

		SoundManager.GetInstance ().PlayNameSound ("sfxFound");
	}

	protected virtual void ShowPointsEarned(int points, GameObject startGameObject){
	

		// The popup is parented to the grid and copies the start object's local position.
		if (startGameObject != null && battleSettings.scorePopUpPrefab != null) {
			GameObject scorePopUp = (GameObject)Instantiate(battleSettings.scorePopUpPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			scorePopUp.transform.SetParent (battleSettings.gridController.transform);
			scorePopUp.transform.localPosition = startGameObject.transform.localPosition;

			Text scoreText = scorePopUp.GetComponent<Text> ();
			if (scoreText != null) {
				scoreText.text = "+" + points;
			}
		}
	}

	/// <summary>
	/// Gets total time in seconds from when the battle started.
	/// </summary>
	protected float GetBattleTime(){
		return Time.time - startTime;
	}

	protected void PlayLoseSound(){
		SoundManager.GetInstance ().PlayNameSound ("sfxTimeOut");
	}

	/// <summary>
	/// Scores are saved before the battle is flagged as over, and that flag then stops DoUpdate's
	/// counters.
	/// </summary>
	protected virtual void SetLoseSate(){
		endTime = Time.time;
		SaveScores ();
		GameController.GetGameController ().GetGameStatus ().isBattleOver = true;
		PlayLoseSound ();
	}

	/// <summary>
	/// Each power-up word adds one stored item of its type. PreferenceHelper keeps these counts
	/// between battles.
	/// </summary>
	protected virtual void HandlePowerupWords(Word word){
		if (word.wordType == WordType.Clue) {
			PreferenceHelper.RemainingClueItems++;
		} else if (word.wordType == WordType.Time) {
			PreferenceHelper.RemainingTimeItems++;
		}else if (word.wordType == WordType.Shuffle) {
			PreferenceHelper.RemainingShuffleItems++;
		}else if (word.wordType == WordType.Skip) {
			PreferenceHelper.RemainingSkipItems++;
		}

		SoundManager.GetInstance ().PlayNameSound ("sfxFound");
		EndBonusRound ();
	}

	/// <summary>
	/// Deals damage to the player
	/// </summary>
	protected virtual void DealDamageToPlayer(){
		// Any timeout breaks the combo. With maxPlayerHealth at 6, the sixth timeout calls
		// SetLoseSate, and earlier timeouts refill the clock to attackMaxTime.
		playerHealth--;
		GameController.GetGameController ().GetGameStatus ().SetCombo (1);
		if (playerHealth <= 0) {
			SetLoseSate();
		} else {
			attackCounter = attackMaxTime;
			SoundManager.GetInstance().PlayNameSound ("sfxTimeOut");
		}
	}



	/// <summary>
	/// Restores one health, up to maxPlayerHealth. Returns false at full health, so the item is kept.
	/// </summary>
	public bool HealPlayer(){
		if (playerHealth >= battleSettings.maxPlayerHealth) {
			return false;
		}
		playerHealth++;
		return true;
	}

	protected virtual void SaveScores(){
		int highscore = GameController.GetGameController ().GetGameStatus ().GetCurrentScore ();
		// The score is stored under the current GlobalSettings.CurrentGameMode, and a played game
		// is counted for that mode.
		PreferenceHelper.SaveHighScore (GlobalSettings.CurrentGameMode, highscore);
		PreferenceHelper.AddPlayedGame (GlobalSettings.CurrentGameMode);
	}
		

	/// <summary>
	/// Shuffles the words.
	/// </summary>
	public void ShuffleWords(){
		battleSettings.gridController.ShuffleWords ();
	}

	/// <summary>
	/// Gets a random word.
	/// </summary>
	protected Word GetRandomWord(){
		// Once every word has been used, the file is reloaded, so words can reappear in later
		// rounds.
		if(openWords.Count <= 0)
		{
			LoadWordFile();
		}

		// The picked word is removed from openWords, so no word repeats until the list runs out
		// and is reloaded.
		int randomIndex = Random.Range(0, openWords.Count);

		string randomValue = openWords[randomIndex];
		//remove the word
		openWords.RemoveAt(randomIndex);
		Word word = new Word(randomValue);

		return word;
	}

	/// <summary>
	/// Loads the word file
	/// </summary>
	protected void LoadWordFile ()
	{
		WordCollection wc = WordCollection.LoadFromXml (WORD_FILE_TO_LOAD);

		// This replaces openWords rather than adding to it, so any words still left in the list
		// are dropped.
		openWords = wc.wordList;	
	}

	public void UseClueItem(){
		// Highlights only the first word that is unfound, not yet highlighted and of the normal
		// type. If no word qualifies, no item is spent and the combo is kept.
		foreach(Word word in GetWords()){
			if (!word.Found && !word.Highlight && word.wordType == WordType.Normal) {
				word.Highlight = true;
				PreferenceHelper.RemainingClueItems--;
				GameController.GetGameController ().GetGameStatus ().SetCombo (1);
				SoundManager.GetInstance ().PlayNameSound ("sfxClue");
				break;
			}
		}
	}

	public void UseTimeItem(){
        // While a freeze is running, the item is not spent, so freezes cannot be stacked.
        if (PauseTimer == false)
        {
            PauseTimer = true;
            PreferenceHelper.RemainingTimeItems--;
            GameController.GetGameController().GetGameStatus().SetCombo(1);
        }
	}

	/// <summary>
	/// Spends the item and breaks the combo without checking the count. UpdateUI disables the
	/// button when the count is zero.
	/// </summary>
	public void UseShuffleItem(){
		ShuffleWords ();
		SoundManager.GetInstance ().PlayNameSound ("sfxShuffle");
		PreferenceHelper.RemainingShuffleItems--;
		GameController.GetGameController ().GetGameStatus ().SetCombo (1);
	}

	/// <summary>
	/// Replaces the current words without advancing roundCount, so the bonus-round schedule is
	/// unchanged.
	/// </summary>
	public void UseSkipItem(){
		SoundManager.GetInstance ().PlayNameSound ("sfxSkip");
		GameController.GetGameController ().GetGameStatus ().SetCombo (1);
		ResetWords ();
		battleSettings.gridController.ReloadGrid ();
		PreferenceHelper.RemainingSkipItems--;
	}
}
