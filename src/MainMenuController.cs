/*
 * Drives the menu scenes. It toggles the settings, about and plays panels through an Animator
 * "Visible" flag, and it remembers the chosen battle mode and the scroll position in static
 * fields, which outlive scene reloads. It also gates battle launches on the remaining-plays count.
 * Every frame it refreshes two percentage bars from PreferenceHelper and AdController.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{    
    public Text categoryTitle;
    
    private const int RUSH_BATTLE_MODE = 1;
    private const int SURVIVAL_BATTLE_MODE = 2;    
    /// <summary>
    /// Static, so the mode picked in one scene is still set when the word menu scene loads and its
    /// Start writes the title.
    /// </summary>
    private static int BATTLE_MODE = RUSH_BATTLE_MODE;        
    public ScrollRect scrollRect;
    /// <summary>
    /// 1 is the top of a vertical ScrollRect. -1 is a marker set by OpenMainMenu; the next
    /// LateUpdate that sees it resets the value to 1.
    /// </summary>
    private static float scrollRectStartingPos = 1;
    public PercentageBar playsPercentageBarOne;
    public PercentageBar playsPercentageBarTwo;

    public GameObject settingsPanel;
    private bool showSettings = false;
    /// <summary>
    /// The setter keeps the backing field and the Animator's "Visible" parameter in step, so the
    /// getter reflects the last value set through here.
    /// </summary>
    public bool ShowSettings
    {
        get
        {
            return this.showSettings;
        }

        set
        {            
            showSettings = value;

            if (showSettings)
            {
                settingsPanel.GetComponent<Animator>().SetBool("Visible", true);
            }
            else
            {
                settingsPanel.GetComponent<Animator>().SetBool("Visible", false);
            }
        }
    }

    public GameObject aboutPanel;
    private bool showAbout = false;
    public bool ShowAbout
    {
        get
        {
            return this.showAbout;
        }

        set
        {
            showAbout = value;

            if (showAbout)
            {
                aboutPanel.GetComponent<Animator>().SetBool("Visible", true);
            }
            else
            {
                aboutPanel.GetComponent<Animator>().SetBool("Visible", false);
            }
        }
    }
    
    public GameObject playsPanel;
    /// <summary>
    /// Has no backing field: the getter reads the Animator parameter directly, so it also sees
    /// changes made to the Animator from elsewhere.
    /// </summary>
    public bool ShowPlays
    {
        get
        {
            return playsPanel.GetComponent<Animator>().GetBool("Visible");
        }

        set
        {
            if (value)
            {
                playsPanel.GetComponent<Animator>().SetBool("Visible", true);
            }
            else
            {
                playsPanel.GetComponent<Animator>().SetBool("Visible", false);
            }
        }
    }

    void Awake()
    {
        if(scrollRect != null)
        {
            // Restores the position that LateUpdate saved in the previous instance, so reloading
            // the scene keeps the list where the player left it.
            scrollRect.verticalNormalizedPosition = scrollRectStartingPos;
        }
        
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        if (categoryTitle != null)
        {
            // A mode value other than the two constants leaves the title text as it is.
            if (BATTLE_MODE == RUSH_BATTLE_MODE)
            {
                categoryTitle.text = "RUSH";
            }
            else if (BATTLE_MODE == SURVIVAL_BATTLE_MODE)
            {
                categoryTitle.text = "SURVIVAL";
            }            
        }
    }

    /// <summary>
    /// Zero or negative remaining plays opens the plays panel and returns false, so the caller
    /// skips loading the level.
    /// </summary>
    private bool CheckPlays()
    {
        if(AdController.GetInstance().GetRemainingPlays() <= 0)
        {            
            ShowPlays = true;
            return false;
        }

        return true;
    }

    private void OpenSurvivalMode(string file)
    {
        if (CheckPlays())
            LevelController.LoadSurvivalLevel(file);
    }

    private void OpenWordRush(string file)
    {
        if (CheckPlays())            
            LevelController.LoadRushLevel(file);
    }

    public void OpenBattle(string file)
    {
        // The shared category buttons route here, so the same file name opens a Rush or a Survival
        // level depending on the stored mode.
        if (BATTLE_MODE == RUSH_BATTLE_MODE)
        {
            OpenWordRush(file);
        }
        else if (BATTLE_MODE == SURVIVAL_BATTLE_MODE)
        {
            OpenSurvivalMode(file);
        }
    }

    public void OpenLeaderBoard()
    {
        LeaderBoard.GetInstance().ShowLeaderBoard();
    }

    public void OpenWorMenuSceneRush()
    {                
        BATTLE_MODE = RUSH_BATTLE_MODE;
        LevelController.LoadWordMenu();
    }

    public void OpenWorMenuSceneSurvival()
    {               
        BATTLE_MODE = SURVIVAL_BATTLE_MODE;
        LevelController.LoadWordMenu();
    }

    public void OpenMainMenu()
    {        
        // Marks the saved scroll position to be dropped, so the next menu opens at the top rather
        // than at the old offset.
        scrollRectStartingPos = -1;
        LevelController.LoadMainMenu();
    }

    void LateUpdate()
    {        
        // Copies the live position every frame so Awake can restore it later. A missing
        // ScrollRect, or the -1 marker, resets the position to the top.
        if (scrollRect != null && scrollRectStartingPos > -1)
        {            
            scrollRectStartingPos = scrollRect.verticalNormalizedPosition;
        }
        else
        {            
            scrollRectStartingPos = 1;
        }
    }
    
    void Update()
    {        
        if (playsPercentageBarOne != null)
        {
            playsPercentageBarOne.SetMaxValue(PreferenceHelper.MaxRemainingPlays);
            playsPercentageBarOne.SetCurrentValue(PreferenceHelper.RemainingPlays);
        }

        if (playsPercentageBarTwo != null)
        {
            // While the plays timer runs, bar two shows its progress. Otherwise it is drawn full
            // as 1 of 1.
            if (AdController.GetInstance().PlaysTimerUsed())
            {
                playsPercentageBarTwo.SetMaxValue(AdController.GetInstance().GetMaxPlaysTimer());
                playsPercentageBarTwo.SetCurrentValue(AdController.GetInstance().GetCurrentPlaysTime());
            }
            else
            {
                playsPercentageBarTwo.SetMaxValue(1);
                playsPercentageBarTwo.SetCurrentValue(1);
            }
        }
    }                
}
