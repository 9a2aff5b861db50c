/*
 * Keeps one GameStatus object that the menu, grid and battle scripts read and write through
 * GetGameController. If no controller exists, one is created on a new GameObject, and
 * StartGameController makes sure it always has a status.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    private static GameController Instance;

    private GameStatus gameStatus;

    private void SetGameStatus(GameStatus status)
    {
        gameStatus = status;
    }
    public GameStatus GetGameStatus()
    {
        return gameStatus;
    }

	// Use this for initialization
    public static void StartGameController()
    {
        if (Instance == null)
        {
            GameObject gameControllerObject = new GameObject("GameController");
            gameControllerObject.AddComponent<GameController>();
            // The component added on the line above becomes the shared instance.
            Instance = gameControllerObject.GetComponent<GameController>();
        }
        if (Instance.GetGameStatus() == null)
        {
            GameStatus status = new GameStatus();
            Instance.SetGameStatus(status);
        }
    }

    public static GameController GetGameController()
    {
        if (Instance == null)
        {
            StartGameController();
        }
        return Instance;
    }

    void Awake()
    {
        // A controller placed in a scene replaces any earlier instance. Being a new component with
        // no status yet, it then gets a fresh GameStatus.
        Instance = this;

        StartGameController();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
