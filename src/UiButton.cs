/*
 * Plays the UI click sound on each Button click or Toggle change of its GameObject, adding the
 * listeners in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button button = gameObject.GetComponent<Button>();
        if(button != null){
            button.onClick.AddListener(PlaySound);
        }

        Toggle toggle = GetComponent<Toggle>();
        if(toggle != null){
            toggle.onValueChanged.AddListener(PlaySound);
        }
    }

    void PlaySound()
    {  
        SoundManager.GetInstance().PlayNameSound("sfxUIButtonClick");
    }

    /// <summary>
    /// Overload matching onValueChanged's bool argument; the value is ignored.
    /// </summary>
    void PlaySound(bool newValue)
    {  
        SoundManager.GetInstance().PlayNameSound("sfxUIButtonClick");
    }
}
