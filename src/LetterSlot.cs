/*
 * A grid cell that shows one letter, colours its background by state and forwards mouse input to
 * the GridController. Each frame Update tests the mouse's world position against its Collider2D; a
 * press over it starts tracking from this slot, and a held button over it sets the tracking
 * target. Setting Found, Selected or Highlight recolours the background at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterSlot : MonoBehaviour
{
    public GridController gridController ;
    public Text uiText;

    private string character;
    public Image backgroundImage;

    public Color normalColor = Color.white;
    public Color selectedColor = Color.white;
    public Color foundColor = Color.white;
    public Color highlightedColor = Color.gray;

    public bool outline = true;
    public Color textColor = Color.white;
    public Color highlightColor = Color.yellow;

    private bool found ;
    private bool selected;

    private bool highlighted;

    /// <summary>
    /// Setting Found also clears the highlight, so a slot's highlighted colour is dropped until
    /// Highlight is set again.
    /// </summary>
    public bool Found 
    {
        get{
            return found;
        }
        set {
            found = value;
            highlighted = false;
            updateBackgroundColor();
        }
    }

    public bool Selected 
    {
        get{
            return selected;
        }
        set {
            selected = value;
            updateBackgroundColor();
            
        }
    }

    /// <summary>
    /// Each later check overwrites the earlier colour, so precedence is selected, then highlighted,
    /// then found, then normal; for example, a found and selected slot shows selectedColor.
    /// </summary>
    private void updateBackgroundColor()
    {
        if(backgroundImage != null)
        {
            backgroundImage.color = normalColor;
        }
        if(found && backgroundImage != null){
            backgroundImage.color = foundColor;
        }

        if(highlighted && backgroundImage != null){
            backgroundImage.color = highlightedColor;
        }

        if(selected && backgroundImage != null){
            backgroundImage.color = selectedColor;
        }
    }

    public bool Highlight 
    {
        get{
            return highlighted;
        }
        set {
            highlighted = value;
            updateBackgroundColor();
        }
    }


    /// <summary>
    /// Runs before Start, so the Inspector's normalColor is replaced by the image's own colour for
    /// unflagged slots.
    /// </summary>
    void Awake()
    {
        if(backgroundImage != null){
            normalColor = backgroundImage.color;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if(uiText != null)
        {
            uiText.color = textColor;
        }
    }

    public string GetChar()
    {
        return character;
    }

    public void SetChar(string character)
    {
        this.character = character;
        if(uiText != null)
        {
            uiText.text = character.ToUpper();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cursorMouseWorldHelper = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 cursorTouchWorldHelper = new Vector2(cursorMouseWorldHelper.x, cursorMouseWorldHelper.y);

        if (GetComponent<Collider2D>().OverlapPoint(cursorTouchWorldHelper)) {
            if (Input.GetMouseButtonDown(0)) {
                gridController.StartTouchTracking(this.gameObject);
            }else if (Input.GetMouseButtonUp(0)) {

            }else if (Input.GetMouseButton(0)) {
                gridController.SetTrackingTarget(this.gameObject);
            }
        }
    }
}
