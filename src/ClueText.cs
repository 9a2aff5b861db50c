using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in edit mode too, so the text previews in the editor.
/// </summary>
[ExecuteInEditMode]
public class ClueText : MonoBehaviour
{
    public bool ReverseWord { get; set;}
    public bool SkipLetters { get; set; }

    public Word word;

    private Text uiText;
    private string storedText;

    public bool DEBUG_SHOW_WORD;

    public Color normalColor = Color.white;
    public Color foundColor = Color.gray;

    // Start is called before the first frame update
    void Start()
    {
        uiText = GetComponent<Text>();
    }

    // Update is called once per frame
    protected void Update()
    {
        // The text is rebuilt only when the word's value changes or the word was cleared.
        // ReverseWord and SkipLetters are read at that moment, so toggling them later has no
        // effect until the word changes.
        if(word != null){
            
            if(DEBUG_SHOW_WORD){
                word.Highlight = true;
            }

            if(storedText != word.Value){
                string change = word.Value.ToUpper();
                string newChange = word.Value.ToUpper();
                if(ReverseWord){
                    newChange = ReverseString(newChange);
                }
                if(SkipLetters)
                {
                    string result = string.Empty;
                    for(int i = 0 ; i < newChange.Length ; i++)
                    {
                        // Keeps even indexes and masks odd ones, so "SEARCH" becomes "S_A_C_".
                        // Masking is applied after any reversal.
                        if(i % 2 == 0)
                        {
                            result += newChange[i];
                        }else
                        {
                            result += "_";
                        }
                    }
                    newChange = result;
                }
                storedText = word.Value;
                change = newChange;
                uiText.text = change.ToUpper();
            }
            
        }else{
            uiText.text = string.Empty;
            storedText = null;
        }

        // Colour is re-evaluated every frame, so un-finding a word restores normalColor.
        if(word != null && word.Found){
            if(uiText != null){
                uiText.color = foundColor;
            }
        }else if(word != null && !word.Found && uiText != null){
            uiText.color = normalColor;
        }
    }

    private string ReverseString(string s)
    {
        char[] charArray = s.ToCharArray();
        System.Array.Reverse( charArray );
        return new string( charArray );
    }
}
