using UnityEngine;

/// <summary>
/// Panel offering an ad for extra plays.
/// </summary>
public class PlaysPanel : MonoBehaviour
{
    public UnityEngine.UI.Text adButtonText ;
    public UnityEngine.UI.Text playsRemainingText ;
    // Start is called before the first frame update
    void Start()
    {
        adButtonText.text = "WATCH AD (+" + AdController.GetInstance().GetAdReward() + ")";
    }

    // Update is called once per frame
    void Update()
    {
        playsRemainingText.text = string.Empty+ AdController.GetInstance().GetRemainingPlays();
    }

    public void ShowAd()
    {
        AdController.GetInstance().ShowPlaysAd();
        // Hides the panel immediately after requesting the ad, without waiting for the result.
        GetComponent<Animator>().SetBool("Visible", false);
    }
}
