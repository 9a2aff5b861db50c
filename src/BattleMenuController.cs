/*
 * Drives the battle scene's menu panels and score labels. Each Show property maps a bool to the
 * "Visible" parameter of a panel's Animator. The pause and victory properties also read and write
 * flags on the shared GameStatus held by GameController, so the grid and other scripts see the
 * same state. Update polls that status every frame to raise the victory panel and refresh the
 * score texts. The start, retry and next-level actions use or check the remaining plays through
 * AdController before loading scenes through LevelController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BattleMenuController : MonoBehaviour {

    public GameObject pausePanel;
    public GameObject victoryPanel;
    public GameObject startPanel;
    public GameObject powerUpPanel;
    public Text newScoreText;
    public Text highScoreText;
    public Text ruleText;
    public Button nextButton;
    public GameObject cluesObject;
    /// <summary>
    /// Backing value for ShowPlays, so the getter returns the last requested state without reading
    /// the Animator.
    /// </summary>
    private bool showPlays = false;
    public GameObject playsPanel;

    /// <summary>
    /// Seconds ShowVictoryScreen waits before showing the victory panel; WaitForSeconds counts
    /// scaled time.
    /// </summary>
    private float panelDelay = 0.25f;

    public bool ShowPausePanel
    {
        get
        {
            return GameController.GetGameController().GetGameStatus().isPaused;
        }
        set
        {
            GameController.GetGameController().GetGameStatus().isPaused = value;

            if (GameController.GetGameController().GetGameStatus().isPaused)
            {
                // A zero time scale stops scaled-time motion and timers while paused. ExitGame
                // sets it back to 1 because the value persists across scene loads.
                Time.timeScale = 0.0f;
                pausePanel.GetComponent<Animator>().SetBool("Visible", true);
            }
            else
            {
                Time.timeScale = 1.0f;
                pausePanel.GetComponent<Animator>().SetBool("Visible", false);
            }
        }
    }

    public bool ShowPowerupPanel
    {
        get
        {
            return powerUpPanel.GetComponent<Animator>().GetBool("Visible");
        }
        set
        {
            powerUpPanel.GetComponent<Animator>().SetBool("Visible", value);
        }
    }

    public bool ShowVictoryPanel
    {
        get
        {
            return GameController.GetGameController().GetGameStatus().isBattleOver;
        }
        set
        {
            GameController.GetGameController().GetGameStatus().isBattleOver = value;

            if (GameController.GetGameController().GetGameStatus().isBattleOver)
            {
                // Update assigns true on every frame while the battle is over, so this coroutine
                // can be started many times; ShowVictoryScreen reads Visible before setting it.
                StartCoroutine(ShowVictoryScreen());
            }
            else
            {
                victoryPanel.GetComponent<Animator>().SetBool("Visible", false);
            }
        }
    }

    private IEnumerator ShowVictoryScreen()
    {
        yield return new WaitForSeconds(panelDelay);
        if (!victoryPanel.GetComponent<Animator>().GetBool("Visible"))
        {
            victoryPanel.GetComponent<Animator>().SetBool("Visible", true);
        }

        // Once the delay has passed, the board and its clues are taken off screen behind the
        // victory panel.
        BattleController.Instance.GetGridController().DisableGrid();
        cluesObject.SetActive(false);
    }

    public bool ShowStartPanel
    {
        get
        {
            return startPanel.GetComponent<Animator>().GetBool("Visible");
        }
        set
        {
            startPanel.GetComponent<Animator>().SetBool("Visible", value);
        }
    }

    void Awake()
    {
        // Scenes with a start panel wait for StartGame, and GridController tracks touches only
        // once gameStarted is true.
        if (startPanel != null)
        {
            GameController.GetGameController().GetGameStatus().gameStarted = false;
        }
    }

    public void StartGame()
    {
        GameController.GetGameController().GetGameStatus().gameStarted = true;
        ShowStartPanel = false;
        BattleController.Instance.StartBattle();
        // Each game started uses one play from AdController's count, which CheckPlays later tests.
        AdController.GetInstance().RemovePlay();
    }

    void Start()
    {
    }

    public void ExitGame()
    {
        SoundManager.GetInstance().StopCurrentSounds();
        Time.timeScale = 1.0f;
        LevelController.ExitGame();
    }

    public void TryAgain()
    {
        SoundManager.GetInstance().StopCurrentSounds();
        if (CheckPlays())
        {
            LevelController.Reload();
        }
    }

    public void NextLevel()
    {
        SoundManager.GetInstance().StopCurrentSounds();
        if (CheckPlays())
        {
            // The challenge index is a static setting, so the raised value survives the reload
            // that follows.
            GlobalSettings.CurrentChallange++;
            LevelController.Reload();
        }
    }

    private bool CheckPlays()
    {
        // When zero or fewer plays remain, the plays panel is shown and no scene is loaded. For
        // example, 0 remaining blocks both TryAgain and NextLevel.
        if (AdController.GetInstance().GetRemainingPlays() <= 0)
        {
            ShowPlays = true;
            return false;
        }
        return true;
    }

    public void ShareOnFacebook()
    {
    }

	// Update is called once per frame
	void Update () {
        if (GameController.GetGameController().GetGameStatus().isBattleOver)
        {
            ShowVictoryPanel = true;
        }

        // Update high scores

        long currentHighScore = PreferenceHelper.GetHighScore(GlobalSettings.CurrentGameMode);
        long newScore = GameController.GetGameController().GetGameStatus().GetCurrentScore();

        // The label shows the larger of the stored high score for the current mode and the live
        // score. For example, stored 1200 and current 1500 shows 1500. Nothing is saved here.
        if (newScore > currentHighScore)
        {
            currentHighScore = newScore;
        }

        if (highScoreText != null)
            highScoreText.text = "" + currentHighScore;


        // Written every frame, so the label follows the score as it changes.
        if (newScoreText != null)
            newScoreText.text = GameController.GetGameController().GetGameStatus().GetCurrentScore().ToString();

    }

    public bool ShowPlays
    {
        get
        {
            return showPlays;
        }
        set
        {
            showPlays = value;
            if (showPlays)
            {
                playsPanel.GetComponent<Animator>().SetBool("Visible", true);
            } else
            {
                playsPanel.GetComponent<Animator>().SetBool("Visible", false);
            }
        }
    }
}
