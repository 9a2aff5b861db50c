using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle settings. This is attached to the main game object on the game screen.
/// </summary>
public class BattleSettings : MonoBehaviour {

	/// <summary>
	/// Required. The battle reloads and shuffles words through this grid, and UseSettings points
	/// the grid's battleController back at the battle.
	/// </summary>
	public GridController gridController;

	/// <summary>
	/// Optional. The game modes enable the clue, time and heal items here when a rule text is
	/// present.
	/// </summary>
	public ItemManager itemManager;

	/// <summary>
	/// Optional; its ruleText receives the mode's rules. RushMode overwrites maxPlayerHealth with
	/// 1. bonusRound must be above zero because round counts are divided by it.
	/// </summary>
	public BattleMenuController battleMenuController;

	/// <summary>
	/// Score text box
	/// </summary>
	public Text scoreText;

	/// <summary>
	/// The combo text box
	/// </summary>
	public Text comboText;

    /// <summary>
    /// Words that are used for clue words
    /// </summary>
    public ClueText[] clueTextArray;

	/// <summary>
	/// Prefab use to show the score pop up
	/// </summary>
	public GameObject scorePopUpPrefab;

	/// <summary>
	/// The health bar
	/// </summary>
	public PercentageBar healthBar;

	/// <summary>
	/// The word time bar.
	/// </summary>
	public PercentageBar wordTimeBar;

	/// <summary>
	/// The word time text.
	/// </summary>
	public Text wordTimeText;

	/// <summary>
	/// An optional game object that we use to find the canvas. This allows us to still run the scene independent of the main screen.
	/// </summary>
	public GameObject targetCanvasPlaceHolder;

	/// <summary>
	/// The points per word multiplyer.
	/// </summary>
	public int pointsPerWord = 100;

	/// <summary>
	/// The points per level target
	/// </summary>
	public int pointsPerTarget = 500;

	/// <summary>
	/// The timer pause timer.
	/// </summary>
	public float timerPauseTimer = 5;

	/// <summary>
	/// Check if it is a game mode that shows the combo value
	/// </summary>
	public bool showCombo = true;

	/// <summary>
	/// The max player health.
	/// </summary>
	public int maxPlayerHealth = 6;

	/// <summary>
	/// The time item text.
	/// </summary>
	public Text timeItemText;

	/// <summary>
	/// The shuffle item text.
	/// </summary>
	public Text shuffleItemText;

	/// <summary>
	/// The clue item text.
	/// </summary>
	public Text clueItemText;

	/// <summary>
	/// The skip item text.
	/// </summary>
	public Text skipItemText;

	/// <summary>
	/// The time button.
	/// </summary>
	public Button timeButton;

	/// <summary>
	/// The shuffle button.
	/// </summary>
	public Button shuffleButton;

	/// <summary>
	/// The clue button.
	/// </summary>
	public Button clueButton;

	/// <summary>
	/// The skip buttom.
	/// </summary>
	public Button skipButtom;

	/// <summary>
	/// The bonus round restart.
	/// </summary>
	public int bonusRound = 8;
}
