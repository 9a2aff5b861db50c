/*
 * Shows a message through a static instance by setting the Animator's Visible flag, and clears the
 * flag after five seconds counted in Update.
 */
using UnityEngine;

public class UIToast : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so Show called before then does nothing.
    /// </summary>
    private static UIToast Instance ;

    public UnityEngine.UI.Text text ;

    private bool useTimer = false ;
    private const int maxTime = 5 ;
    private float timerPausedCounter = maxTime;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }
    
    public static UIToast GetInstance ()
    {
        return Instance;
    }

    public static void Show( string message )
    {
        if (Instance != null) {
            Instance.ShowMessage(message) ;
        }
    }

    public void ShowMessage( string message )
    {
        text.text = message ;
        GetComponent<Animator>().SetBool("Visible", true);
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<Animator>().GetBool("Visible") == true){
            // The countdown restarts at 5 only when visibility begins; a new ShowMessage while
            // visible does not extend it.
            if(!useTimer){
                useTimer = true;
                timerPausedCounter = maxTime;
            }

            timerPausedCounter -= Time.deltaTime;

            if(timerPausedCounter <= 0){
                useTimer = false;
                timerPausedCounter = maxTime;
                GetComponent<Animator>().SetBool("Visible", false);
            }

        }
    }
}
