/*
 * A floating text that rises 1.5 units per second and lasts 1.25 seconds: with 0.5 seconds left it
 * starts a 0.5-second alpha fade, and at zero it destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsPopUp : MonoBehaviour
{
    
    private Text text;
    private Outline outLine;
    private bool fading = false;
    private float delay = 1.25f;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Counting down from 1.25, the fade begins 0.75 seconds after Start.
        delay -= Time.deltaTime;

        if(text != null && delay <= 0.5f && !fading){
            fading = true;
            text.CrossFadeAlpha(0,0.5f,false);
        }

        var speed = 1.5f;
        var step =  speed * Time.deltaTime; 
        gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + step);

        if(delay <= 0){
            Destroy(this.gameObject);
        }
    }
}
