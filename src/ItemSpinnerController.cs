/*
 * Runs a three-reel reward spin unlocked by an ad and adds the items landed to stored counters.
 * The ad callback starts all three spinners whatever the ShowResult, disables the ad button and
 * sets started. Each mouse release then stops the first spinner still running, in order one, two,
 * three, and LateUpdate refreshes the four counter labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ItemSpinnerController : MonoBehaviour
{
    public Spinner spinnerOne ;
    public Spinner spinnerTwo ;
    public Spinner spinnerThree ;
    public Button adButton ;

    public Text clueText;
    public Text timeText;
    public Text shuffleText;
    public Text skipText;

    private bool started = false;

    private bool  checkForTap ;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // checkForTap copies started only in LateUpdate, so taps count from the frame after the
        // spin starts.
        if(Input.GetMouseButtonUp(0) && checkForTap)
        {
            if(!spinnerOne.HasStopped()){
                spinnerOne.StopSpinner();
            }
            else if(!spinnerTwo.HasStopped()){
                spinnerTwo.StopSpinner();
            }
            else if(!spinnerThree.HasStopped()){
                spinnerThree.StopSpinner();
            }
        }

        // Stopped spinners are polled every frame; GetItemType resets to Normal, so only the first
        // poll after a stop credits an item.
        if(spinnerOne.HasStopped()){
            AddItem(spinnerOne.GetItemType());
        }
        if(spinnerTwo.HasStopped()){
            AddItem(spinnerTwo.GetItemType());
        }
        if(spinnerThree.HasStopped()){
            AddItem(spinnerThree.GetItemType());
        }
    }

    /// <summary>
    /// Normal matches no branch, so it adds nothing.
    /// </summary>
    private void AddItem(WordType itemType){
        if(itemType == WordType.Clue){
            PreferenceHelper.RemainingClueItems++;
        }
        else if(itemType == WordType.Time){
            PreferenceHelper.RemainingTimeItems++;
        }
        else if(itemType == WordType.Shuffle){
            PreferenceHelper.RemainingShuffleItems++;
        }
        else if(itemType == WordType.Skip){
            PreferenceHelper.RemainingSkipItems++;
        }
    }

    void LateUpdate()
    {
        checkForTap = started;

        clueText.text = string.Empty + PreferenceHelper.RemainingClueItems;
        timeText.text = string.Empty+ PreferenceHelper.RemainingTimeItems;
        shuffleText.text = string.Empty + PreferenceHelper.RemainingShuffleItems;
        skipText.text = string.Empty + PreferenceHelper.RemainingSkipItems;
    }

    public void WatchAd(){
        AdController.GetInstance().ShowPlaysAd(delegate(ShowResult result) {HandlePlaysAdResult(result);});
    }

    private void HandlePlaysAdResult(ShowResult result){
        spinnerOne.StartSpinner();
        spinnerTwo.StartSpinner();
        spinnerThree.StartSpinner();
        adButton.interactable = false;
        started = true;
    }
}
