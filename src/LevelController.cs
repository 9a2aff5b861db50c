/*
 * Loads the menu and battle scenes, and attaches the controller for the current game mode to the
 * battle scene's object. The static loaders set GlobalSettings.CurrentGameMode, and optionally the
 * word file, before loading the shared battle scene. Awake reads that mode when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour {


    public LevelController()
    {
    }


    private static string MAIN_MENU_LEVEL = "MainMenu";
    private static string BATTLE_LEVEL = "Battle_1";
    private static string WORD_MENU_LEVEL = "WordMenu";

    public static void LoadMainMenu()
    {
        SceneManager.LoadScene(MAIN_MENU_LEVEL);
    }

    public static void LoadWordMenu()
    {
        SceneManager.LoadScene(WORD_MENU_LEVEL);
    }

    public static void LoadSurvivalLevel(string wordFile)
    {
        // The word file name goes into a static field, so it is still set after the battle scene
        // loads.
        BattleController.WORD_FILE_TO_LOAD = wordFile;
        LoadSurvivalLevel();
    }

    public static void LoadSurvivalLevel()
    {
        GlobalSettings.CurrentGameMode = GameMode.Survival;
        SceneManager.LoadScene(BATTLE_LEVEL);
    }

    public static void LoadRushLevel(string wordFile)
    {
        BattleController.WORD_FILE_TO_LOAD = wordFile;
        LoadRushLevel();
    }

    public static void LoadRushLevel()
    {
        // Rush and Survival load the same scene; only the mode stored here tells them apart in
        // Awake.
        GlobalSettings.CurrentGameMode = GameMode.Rush;
        SceneManager.LoadScene(BATTLE_LEVEL);
    }

    public static void ExitGame()
    {
        LoadWordMenu();
    }

    public static void Reload()
    {
        // Reloads by the active scene's name, so static settings such as the game mode and the
        // challenge index carry over.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Awake()
    {
        // BattleSettings is read from this same GameObject and passed to the new controller.
        BattleSettings settings = GetComponent<BattleSettings>();
        BattleController controller = null;

        if (GlobalSettings.CurrentGameMode == GameMode.Rush)
        {
            controller = gameObject.AddComponent<RushMode>();
        } else if (GlobalSettings.CurrentGameMode == GameMode.Survival)
        {
            controller = gameObject.AddComponent<SurvivalMode>();
        }
        if (controller != null)
        {
            controller.InitSettings(settings);
        } else
        {
            // Any other mode leaves no controller, and scene start-up stops with this exception.
            throw new System.Exception("BattleController was not created");
        }

    }
}
