/*
 * Links a UI Button on the same GameObject to the main menu, so a click opens a battle with the
 * word file named in fileToLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryButton : MonoBehaviour {

    public MainMenuController mainMenuController;
    public string fileToLoad = "master";

    // Use this for initialization
    void Start () {
		
        var button = gameObject.GetComponent<UnityEngine.UI.Button>();
        if (button != null)
        {
            // The listener is only added when a Button component is present; without one the
            // script does nothing.
            button.onClick.AddListener(() => OnClick());
        }
	}

    void OnClick()
    {
        // OpenBattle chooses the mode from its own static state, so this component only supplies
        // the file name.
        mainMenuController.OpenBattle(fileToLoad);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
