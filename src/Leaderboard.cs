/*
 * Reports scores and score achievements to Google Play Games through Unity's Social API. Start
 * activates the Play Games platform and only then asks the local user to authenticate.
 * recordScore, called from GamePlay.gameOver, reports achievements and posts the score to one of
 * two leaderboards. Every reporting callback ignores its success flag, so failures pass silently.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
 
using System.Collections.Generic;
 
using Google;
 
public class Leaderboard : MonoBehaviour
{
    private static Leaderboard instance;
 
    private string ach500;
    private string ach1000;
    private string ach2000;
    private string ach3000;
    private string ach4000;
    private string ach5000;
 
    private string leaderboardHighestScore;
    private string leaderboardHighestScore2;
 
    /// <summary>
    /// Achievement and leaderboard IDs are set here, and recordScore reports against them.
    /// </summary>
    public Leaderboard()
    {
        instance = this;
        ach500 = "YOUR_ACHIEVEMENT_ID_500";
        ach1000 = "YOUR_ACHIEVEMENT_ID_1000";
        ach2000 = "YOUR_ACHIEVEMENT_ID_2000";
        ach3000 = "YOUR_ACHIEVEMENT_ID_3000";
        ach4000 = "YOUR_ACHIEVEMENT_ID_4000";
        ach5000 = "YOUR_ACHIEVEMENT_ID_5000";
        
        leaderboardHighestScore = "YOUR_LEADERBOARD_ID_1";
        leaderboardHighestScore2 = "YOUR_LEADERBOARD_ID_2";
    }
 
    public static Leaderboard Instance
    {
        get
        {
            return instance;
        }
    }
 
    void Start()
    {
            init();
        authenticate();
    }
 
    void Update()
    {
    }
 
    
    /// <summary>
    /// DebugLogEnabled turns on Play Games logging, and Activate makes Play Games the Social
    /// platform, which has to happen before authenticate.
    /// </summary>
    void init()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }
    
    void authenticate()
    {
        //This call needs to be made before we can proceed to other calls in the Social API
        Social.localUser.Authenticate((bool success) => {
        });
    }
    
    void unlockAchievement(string ach)
    {
        Social.ReportProgress(ach, 100.0, (bool success) => {
        });
    }
     
    void postScore(string leaderBoardID, long score)
    {
        Social.ReportScore(score, leaderBoardID, (bool success) => {
        });
    }
 
    /// <summary>
    /// A reused buffer; recordScore clears it on every call so achievements from an earlier call
    /// are not carried over.
    /// </summary>
    List<string> listAch = new List<string>();
 
    public void recordScore(long score, int episode)
    {
        // Unlock Achievement
        listAch.Clear();
 
        // The thresholds are cumulative: a score of 3500 reports the 500, 1000, 2000 and 3000
        // achievements at 100 percent.
        if(score >= 500)
        {
            listAch.Add(ach500);
        }
 
        if(score >= 1000)
        {
            listAch.Add(ach1000);
        }
 
        if(score >= 2000)
        {
            listAch.Add(ach2000);
        }
 
        if(score >= 3000)
        {
            listAch.Add(ach3000);
        }
 
        if(score >= 4000)
        {
            listAch.Add(ach4000);
        }
 
        if(score >= 5000)
        {
            listAch.Add(ach5000);
        }
 
        foreach(string ach in listAch)
        {
            unlockAchievement(ach);
        }
 
        // Episode 0 posts to the first leaderboard, and every other episode posts to the second.
        if(episode == 0)
        {
            postScore(leaderboardHighestScore, score);
        }
        else
        {
            postScore(leaderboardHighestScore2, score);
        }
    }
 
    public void showAchievements()
    {
        Social.ShowAchievementsUI();
    }
 
    public void showLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}
