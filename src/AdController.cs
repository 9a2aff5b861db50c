/*
 * Tracks the player's remaining plays in PreferenceHelper and restores them either through a
 * rewarded video ad or through a timer. RemovePlay spends one play and, when none are left, stores
 * the current time in PlaysEndTime and turns on the timer flag. Update then compares the seconds
 * elapsed since that stored time with newPlayTimeSeconds, and once that much time has passed it
 * grants adReward plays. A finished ad grants the same reward through HandlePlaysAdResult, and
 * AddPlays clears the timer state in both cases.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class AdController : MonoBehaviour {

	private static AdController Instance;

	#region Plays

	//plays
	private static int adReward = 3;

	public static int newPlayTimeSeconds = 1800; //30 mins

	private bool usePlaysTimer = false;
	private float currentPlaysTime;
	#endregion

	/// <summary>
	/// Creates a GameObject carrying the component on first use and caches it. Awake then keeps
	/// that object alive across scene loads.
	/// </summary>
	public static AdController GetInstance(){
		if (Instance == null) {
			GameObject adController = new GameObject("AdController");
			adController.AddComponent<AdController>();
			Instance = adController.GetComponent<AdController>();
		}
		return Instance;
	}

	public void Init(){

	}

	void Awake(){
		DontDestroyOnLoad(transform.gameObject);
	}

	#region Plays

	//plays
	public int GetRemainingPlays(){
		return PreferenceHelper.RemainingPlays;
	}

	public void RemovePlay(){
		PreferenceHelper.RemainingPlays--;

		if(PreferenceHelper.RemainingPlays <= 0){
			DateTime currentTime = System.DateTime.Now;
			currentTime.AddSeconds(newPlayTimeSeconds);
			PreferenceHelper.PlaysEndTime = currentTime;
			usePlaysTimer = true;
		}
	}

	public bool PlaysTimerUsed(){
		return usePlaysTimer;
	}

	/// <summary>
	/// Returns seconds elapsed since the stored PlaysEndTime, not seconds remaining. Update
	/// compares this value with newPlayTimeSeconds.
	/// </summary>
	public float GetCurrentPlaysTime(){
		DateTime currentTime = System.DateTime.Now;
		TimeSpan elapsedTime = currentTime.Subtract(GetInstance().GetPlaysEndTime());
		currentPlaysTime = (float)elapsedTime.TotalSeconds;
		return currentPlaysTime;
	}

	public DateTime GetPlaysEndTime(){
		return PreferenceHelper.PlaysEndTime;
	}

	public void ShowPlaysAd(){
		ShowPlaysAd(HandlePlaysAdResult);
	}

	/// <summary>
	/// The callback receives Finished, Skipped or Failed. Only Finished leads to a reward in the
	/// default handler.
	/// </summary>
	public void ShowPlaysAd(Action<ShowResult> action){
		if(Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions {resultCallback = action };
			Advertisement.Show("rewardedVideo", options);
		}
		else{
			UIToast.Show("NO AD READY");
		}
	}

	private void HandlePlaysAdResult(ShowResult result){
		switch (result)
		{
		case ShowResult.Finished:
			RewardPlayerWithPlays();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	public float GetMaxPlaysTimer(){
		return newPlayTimeSeconds;
	}

	private void RewardPlayerWithPlays(){
		AddPlays(adReward);
    }

    /// <summary>
    /// MaxRemainingPlays is set to the new total, and the timer flag and stored timer are cleared,
    /// so the countdown stops until plays run out again.
    /// </summary>
    private void AddPlays(int plays)
    {
        PreferenceHelper.RemainingPlays += plays;
        PreferenceHelper.MaxRemainingPlays = PreferenceHelper.RemainingPlays;
        usePlaysTimer = false;
        PreferenceHelper.ResetPlaysTimer();
    }

	#endregion

	public int GetAdReward(){
		return adReward;
	}

	void Start () {
	}

	/// <summary>
	/// The timer flag is also raised here when the count is already zero, so a session that starts
	/// with no plays still counts toward the refill.
	/// </summary>
	void Update () {

		if(usePlaysTimer){
			if(GetCurrentPlaysTime() >= newPlayTimeSeconds){
				AddPlays(AdController.adReward);
			}
		}
		else
		{
			//if we need to start the timer
			if(GetRemainingPlays()<=0){ 
				usePlaysTimer = true;
			}
		}
	}
}
