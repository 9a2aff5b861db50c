/*
 * Static wrapper over PlayerPrefs for settings, per-mode high scores, play counters, item stocks
 * and the plays limit and timer. Each value has a fixed key and a default that applies while the
 * key is missing. Most setters call PlayerPrefs.Save straight away. Play counting and high scores
 * also report to LeaderBoard and to Google Play Games achievements.
 */
using UnityEngine;
using GooglePlayGames;

public class PreferenceHelper
{
    private static string MUSIC_KEY = "music";
    private static string SFX_KEY = "sfx";

    private static string MUSIC_VOL_KEY = "music_vol";
    private static string SFX_VOL_KEY = "sfx_vol";

    private static string RUSH_HIGH_SCORE_KEY = "rush";
    private static string SURVIVAL_HIGH_SCORE_KEY = "survival";

    private static string REMAINING_PLAYS_KEY = "plays";
    private static string MAX_REMAINING_PLAYS_KEY = "max_plays";
    private static string PLAYS_END_TIME_KEY = "plays_end_time";
    private static string CLUE_ITEM_KEY = "no_of_clues_items";
    private static string TIME_ITEM_KEY = "no_of_time_items";
    private static string SHUFFLE_ITEM_KEY = "no_of_shuffle_items";
    private static string SKIP_ITEM_KEY = "no_of_clues_skip_items";

    private static string PLAYED_GAMES_COUNTER_KEY = "played_games_counter";
    private static string PLAYED_RUSH_GAMES_COUNTER_KEY = "played_rush_games_counter";
    private static string PLAYED_SURVIVAL_GAMES_COUNTER_KEY = "played_survival_games_counter";

    public static void ResetSettings()
    {
        // Deletes every PlayerPrefs key, so scores, counters, items and plays go back to their
        // defaults along with the audio settings.
        PlayerPrefs.DeleteAll();
    }

    public static int PlayedGames
    {
        get
        {
            return PlayerPrefs.GetInt(PLAYED_GAMES_COUNTER_KEY, 0);
        }        
    }

    /// <summary>
    /// The total counter is always incremented. The per-mode counter is incremented only for Rush
    /// or Survival. The achievement calls pass callbacks that ignore the success flag.
    /// </summary>
    public static void AddPlayedGame(GameMode mode)
    {
        PlayerPrefs.SetInt(PLAYED_GAMES_COUNTER_KEY, PlayedGames+1);
        PlayerPrefs.Save();

        if(mode == GameMode.Rush)
        {
            AddPlayedRushGame();
        }
 
        if (mode == GameMode.Survival)
        {
            AddPlayedSurvivalGame();
        }
        
        LeaderBoard.GetInstance().CheckForPlaysAchievement();
        
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "ACHIEVEMENT_ID_PLAYS", 1, (bool success) => {
            });

        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "ACHIEVEMENT_ID_PLAYS_15", 1, (bool success) => {
            });

        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "ACHIEVEMENT_ID_PLAYS_100", 1, (bool success) => {
            });
    }

    public static int PlayedRushGames
    {
        get
        {
            return PlayerPrefs.GetInt(PLAYED_RUSH_GAMES_COUNTER_KEY, 0);
        }        
    }

    private static void AddPlayedRushGame()
    {
        PlayerPrefs.SetInt(PLAYED_RUSH_GAMES_COUNTER_KEY, PlayedRushGames + 1);
        PlayerPrefs.Save();

        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "ACHIEVEMENT_ID_RUSH_PLAYS", 1, (bool success) => {
            });
    }

    public static int PlayedSurvivalGames
    {
        get
        {
            return PlayerPrefs.GetInt(PLAYED_SURVIVAL_GAMES_COUNTER_KEY, 0);
        }        
    }

    private static void AddPlayedSurvivalGame()
    {
        PlayerPrefs.SetInt(PLAYED_SURVIVAL_GAMES_COUNTER_KEY, PlayedSurvivalGames + 1);
        PlayerPrefs.Save();

        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "ACHIEVEMENT_ID_SURVIVAL_PLAYS", 1, (bool success) => {
            });
    }

    public static int RemainingClueItems
    {
        get
        {
            // An absent key counts as one item in stock; the other item kinds use the same
            // default.
            return PlayerPrefs.GetInt(CLUE_ITEM_KEY, 1);
        }
        set
        {
            PlayerPrefs.SetInt(CLUE_ITEM_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static int RemainingTimeItems
    {
        get
        {
            return PlayerPrefs.GetInt(TIME_ITEM_KEY, 1);
        }
        set
        {
            PlayerPrefs.SetInt(TIME_ITEM_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static int RemainingShuffleItems
    {
        get
        {
            return PlayerPrefs.GetInt(SHUFFLE_ITEM_KEY, 1);
        }
        set
        {
            PlayerPrefs.SetInt(SHUFFLE_ITEM_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static int RemainingSkipItems
    {
        get
        {
            return PlayerPrefs.GetInt(SKIP_ITEM_KEY, 1);
        }
        set
        {
            PlayerPrefs.SetInt(SKIP_ITEM_KEY, value);
            PlayerPrefs.Save();
        }
    }

    //Returns playsEndTime, or the current time if none is stored
    public static System.DateTime PlaysEndTime
    {
        get
        {            
            // The value is DateTime.ToBinary as a decimal string. A missing or empty key falls
            // through to the current time; a non-numeric string makes Convert.ToInt64 throw.
            string tempString = PlayerPrefs.GetString(PLAYS_END_TIME_KEY, null);            
            if (tempString != null && tempString.Length > 0)
            {
                long tempLong = System.Convert.ToInt64(tempString);
                System.DateTime tempDateTime = System.DateTime.FromBinary(tempLong);
                return tempDateTime;
            }

            return System.DateTime.Now;
        }
        // Unlike the int setters, this one does not call PlayerPrefs.Save.
        set
        {
            //Convert date to binary format, then use ToString() to convert to string for PlayerPrefs
            PlayerPrefs.SetString(PLAYS_END_TIME_KEY, value.ToBinary().ToString());            
        }
    }
    
    public static void ResetPlaysTimer()
    {        
        // Once the key is deleted, PlaysEndTime reports the current time.
        PlayerPrefs.DeleteKey(PLAYS_END_TIME_KEY);
    }

    public static int RemainingPlays
    {
        get
        {
            // Both the remaining and the maximum plays default to 3.
            return PlayerPrefs.GetInt(REMAINING_PLAYS_KEY, 3);
        }
        set
        {
            PlayerPrefs.SetInt(REMAINING_PLAYS_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static int MaxRemainingPlays
    {
        get
        {
            return PlayerPrefs.GetInt(MAX_REMAINING_PLAYS_KEY, 3);
        }
        set
        {
            PlayerPrefs.SetInt(MAX_REMAINING_PLAYS_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static bool MusicEnabled
    {
        get
        {
            return GetBool(MUSIC_KEY, true);
        }
        set
        {
            SetBool(MUSIC_KEY, value);
        }
    }
           
    public static bool SfxEnabled
    {
        get
        {
            return GetBool(SFX_KEY, true);
        }
        set
        {
            SetBool(SFX_KEY, value);
        }
    }

    public static float SfxVol
    {
        get
        {            
            // Sfx volume defaults to 1.0 and music to 0.5. The float setters do not call Save.
            return PlayerPrefs.GetFloat(SFX_VOL_KEY, 1.0f);
        }
        set
        {
            PlayerPrefs.SetFloat(SFX_VOL_KEY, value);            
        }
    }

    public static float MusicVol
    {
        get
        {
            return PlayerPrefs.GetFloat(MUSIC_VOL_KEY, .5f);
        }
        set
        {
            PlayerPrefs.SetFloat(MUSIC_VOL_KEY, value);
        }
    }

    /// <summary>
    /// Any mode other than Rush or Survival reads as 0.
    /// </summary>
    public static int GetHighScore(GameMode mode)
    {
        if (mode == GameMode.Rush)
        {
            return PlayerPrefs.GetInt(RUSH_HIGH_SCORE_KEY, 0);
        }
        else if (mode == GameMode.Survival)
        {
            return PlayerPrefs.GetInt(SURVIVAL_HIGH_SCORE_KEY, 0);
        }

        return 0;
    }

    public static void SaveHighScore(GameMode mode, int newScore)
    {
        if (mode == GameMode.Rush)
        {            
            // The score goes to the leaderboard on every call. The local best is written only when
            // the new score is strictly greater; an equal score leaves it unchanged.
            LeaderBoard.GetInstance().SaveRushScore(newScore);

            if (newScore > PlayerPrefs.GetInt(RUSH_HIGH_SCORE_KEY, 0))
            {             
                PlayerPrefs.SetInt(RUSH_HIGH_SCORE_KEY, newScore);
                PlayerPrefs.Save();
            }           
        }

        if (mode == GameMode.Survival)
        {            
            LeaderBoard.GetInstance().SaveSurvivalScore(newScore);            

            if (newScore > PlayerPrefs.GetInt(SURVIVAL_HIGH_SCORE_KEY, 0))
            {                
                PlayerPrefs.SetInt(SURVIVAL_HIGH_SCORE_KEY, newScore);
                PlayerPrefs.Save();
            }                        
        }
    }

    private static void SetBool(string name, bool value)
    {
        // Booleans are stored as 1 or 0.
        PlayerPrefs.SetInt(name, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    private static bool GetBool(string name, bool defaultValue)
    {
        // The default applies only when the key is absent. A stored int other than 1 reads as
        // false.
        if (PlayerPrefs.HasKey(name))
        {
            return PlayerPrefs.GetInt(name) == 1;
        }

        return defaultValue;
    }
}
