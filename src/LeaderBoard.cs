/*
 * Keeps a single persistent leaderboard object that signs in through the Google Play Games
 * platform and reports scores to it. GetInstance creates the object on demand. Awake keeps the
 * first instance alive across scenes and destroys any later copy. Start activates the platform and
 * begins authentication. Score reports go through Unity's Social API, and failures, like a failed
 * sign-in, are only logged.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoard : MonoBehaviour {

	private static LeaderBoard instance = null;

	public static LeaderBoard GetInstance(){
		if (instance == null) {
			GameObject adController = new GameObject("LeaderBoard");
			adController.AddComponent<LeaderBoard>();
			instance = adController.GetComponent<LeaderBoard>();
		}
		return instance;
	}

	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (transform.gameObject);
		} else {
			DestroyImmediate (gameObject);
		}
	}

	// Use this for initialization
	void Start () {

		GooglePlayGames.PlayGamesPlatform.Activate();

		// authenticate user:
		Social.localUser.Authenticate((bool success) => {
			// handle success or failure
			if(!success) {
				Debug.Log("Failed to authenticate");
				return;
			}

		});


	}

	public void ShowLeaderBoard(){
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// Each mode reports to its own leaderboard ID. The survival score is passed as a long and the
	/// rush score as an int.
	/// </summary>
	public void SaveSurvivalScore(long score){

		string leaderBoardID = "YOUR_SURVIVAL_LEADERBOARD_ID";

		Social.ReportScore(score, leaderBoardID, (bool success) => {
			// handle success or failure       
			if(!success) { 
				Debug.Log("Failed to report survival score"); 
				return; 
			} 
		});
	}

	public void SaveRushScore(int score){

		string leaderBoardID = "YOUR_RUSH_LEADERBOARD_ID";

		Social.ReportScore(score, leaderBoardID, (bool success) => {
			// handle success or failure       
			if(!success) { 
				Debug.Log("Failed to report rush score"); 
				return; 
			} 
		});
	}
		

    public void CheckForPlaysAchievement()
    {
    }
}
