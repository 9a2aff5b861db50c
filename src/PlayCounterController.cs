using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows remaining plays and a button that plays an ad for more.
/// </summary>
public class PlayCounterController : MonoBehaviour
{
    public Text playerCounterText ;
    public Button adButton ;

    public Text adButtonText ;
    // Start is called before the first frame update
    void Start()
    {
        if(adButton != null){
            adButton.onClick.AddListener(() => PlayAd());
        }
        if(adButtonText != null){
            // The label shows the reward, for example "WATCH AD (+3)" when the reward is 3.
            adButtonText.text = "WATCH AD (+" + AdController.GetInstance().GetAdReward() + ")";
        }
    }

    private void PlayAd()
    {
        AdController.GetInstance().ShowPlaysAd();
    }

    // Update is called once per frame
    void Update()
    {
        playerCounterText.text = AdController.GetInstance().GetRemainingPlays().ToString();
        
    }
}
