/*
 * Runs one play session in which colored enemies meet three colored heroes, and keeps per-episode
 * progress on disk. Start loads or creates GameData, and startGame resets the board and then
 * starts enemy generation once EnemyGenerator reports it is finished. Collisions arrive through
 * eventCollided and lead either to enemyKilled, which adds score and raises the level, or to
 * heroKilled, which runs gameOver. gameOver rates the score in smileys, updates the current
 * episode's record, unlocks the next episode and saves. EpisodeUI.Instance.currentEpisode indexes
 * gameData.episodeData throughout, so it must stay below totalEpisodes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Assigned in the constructor, so Instance returns whichever GamePlay was constructed last.
    /// </summary>
    private static GamePlay instance;
 
    /*Class fields*/
 
    // Sound controller!!
    public AudioController audioController;
 
    // Heroes
    public Hero r;
    public Hero g;
    public Hero b;
 
    // Gameover
    public Text textGameOver;
    public Text textScoreGameOver;
 
    // Text
    public Text textScore;
    public Text textRestart;
    public Text textHighest;
    public Text textX;
    public Text textLevel;
 
    // Restart objects
    public GameObject[] restartSceneObjects;
 
    public Smileys smileyGameOver;
    public Smileys smileyHighest;
 
    // Score
    public int score;
    /// <summary>
    /// Base points per kill. Every episode except 1 pays exactly this amount, and in episode 1 it
    /// is added to the curve value.
    /// </summary>
    private int scorePerEnemy = 10;
    public int hightestScore;
 
    // Saving
    [System.Serializable]
    public class GameData
    {
      public  EpisodeData[] episodeData;
 
      /// <summary>
      /// Needs EpisodeUI.Instance to exist, because the array length comes from its totalEpisodes.
      /// It builds one EpisodeData per episode, numbered from 0, with zeroed records and only
      /// episode 0 unlocked; with three episodes, episode 0 is open and episodes 1 and 2 are
      /// locked.
      /// </summary>
      public GameData()
      {
         episodeData = new EpisodeData[EpisodeUI.Instance.totalEpisodes];
         for(int i=0 ; i< EpisodeUI.Instance.totalEpisodes ; i++)
         {
            episodeData[i] = new EpisodeData();
         }
 
         int count = 0;
         foreach(EpisodeData ed in episodeData)
         {
             ed.episode = count;
             if(ed.episode == 0)
             {
                 ed.locked = false;
             }
             else
             {
                 ed.locked = true;
             }
             ed.highestScore = 0;
             ed.smileyHighest = 0;
 
             count ++;
         }
      }
    }
 
    [System.Serializable]
    public class EpisodeData
    {
        public int episode;
        public int highestScore;
        public int smileyHighest;
        /// <summary>
        /// Defaults to locked; the GameData constructor opens episode 0 and gameOver opens each
        /// later episode in turn.
        /// </summary>
        public bool locked = true;
 
    }
 
 
    [HideInInspector]
    public GameData gameData;
 
    public GameObject buttonPause;
     
    // Episode
    public GameObject episodeUI;
 
    // Main menu
    public Canvas canvasStart;
 
    public AnimationCurve curveScoreX;
    /// <summary>
    /// maxLevel divides level to give the curve input in getScoreForEnemy; maxScoreX is both the
    /// curve's scale and the cap on points per kill.
    /// </summary>
    public int maxLevel = 500;
    public int maxScoreX = 100;
 
    public int level;
    /// <summary>
    /// Kills since the last level-up; enemyKilled sets it back to zero on every kill.
    /// </summary>
    public int count;
 
    public Counter rc;
    public Counter gc;
    public Counter bc;
 
    public bool isGameOver;
    public bool testSmiley;
 
    public bool debugCollision;
 
    // Paused actions
    public bool isPaused;
 
    // tutorial
    public Canvas canvasTutorial;
 
    public GamePlay()
    {
        instance = this;
    }
 
 
 
    /*Accessors*/
    public static GamePlay Instance
    {
        get
        {
            return instance;
        }
    }
 
    /// <summary>
    /// Load returns null only when the save file does not exist, so the first run creates default
    /// data and writes it at once, and then the episode screen is shown.
    /// </summary>
    void Start()
    {
        // Try Load game data.
		gameData = (GameData)SaveLoad.Load ();
 
		if(gameData == null) // First time
		{
            gameData = new GameData();
            SaveLoad.Save(gameData);
		}
 
        Analytics.Instance.eventEnteredScene("start_scene");
        episodeUI.SetActive(true);
    }
 
    public void startGame()
    {
        Debug.Log("Starting episode: " + EpisodeUI.Instance.currentEpisode);
        canvasStart.gameObject.SetActive(false);
 
        // The episode's stored best is shown during play, and gameOver compares the final score
        // against it.
        hightestScore = gameData.episodeData[EpisodeUI.Instance.currentEpisode].highestScore;
        textHighest.text = "Highest: " + hightestScore;
 
        updateUI();
 
        StartCoroutine(routineStart());
 
        Analytics.Instance.eventEnteredScene("game_scene");
    }
 
    public void backToHome()
    {
        canvasStart.gameObject.SetActive(true);
        EpisodeUI.Instance.updateUI();
    }
 
    /// <summary>
    /// reset runs first. The routine then polls once per frame until EnemyGenerator.isFinished is
    /// true and only then starts the generation curve, so a new run never starts generating while
    /// the generator still reports unfinished.
    /// </summary>
    IEnumerator routineStart()
    {
        isGameOver = false;
        reset();
        while(!EnemyGenerator.Instance.isFinished)
        {
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(EnemyGenerator.Instance.routineEnemyGenCurve());
    }
 
    /// <summary>
    /// Returns the board to a fresh run: it removes every enemy through the generator, hides the
    /// game-over UI, shows the heroes, zeroes score, level and count, and resets the generator,
    /// drag controller, counters and smileys.
    /// </summary>
    void reset()
    {
        // Restart all data to start a new game.
        // Pause button
        buttonPause.SetActive(true);
        
        foreach(Enemy e in FindObjectsOfType<Enemy>())
        {
            EnemyGenerator.Instance.killEnemy(e);
        }
 
        textGameOver.gameObject.SetActive(false);
        textRestart.gameObject.SetActive(false);
        textScoreGameOver.gameObject.SetActive(false);
        textScore.gameObject.SetActive(true);
        
        foreach(GameObject go in restartSceneObjects)
        {
            go.SetActive(false);
        }
        
        r.gameObject.SetActive(true);
        g.gameObject.SetActive(true);
        b.gameObject.SetActive(true);
        score = 0;
        level = count = 0;
 
        EnemyGenerator.Instance.reset();
 
        isGameOver = false;
 
        SwapControllerSwipe2D.Instance.reset();
 
        updateUI();
 
        rc.reset();
        gc.reset();
        bc.reset();
 
        smileyGameOver.reset();
 
        Ad.Instance.hideAd();
    }
 
 
    void updateUI()
    {
        textScore.text = "Score: " + score;
        textX.text = "x" + getScoreForEnemy();
        textLevel.text = "Lev:" + level;
    }
 
 
    public int getScore()
    {
        return score;
    }
 
    /// <summary>
    /// In episode 1 the value grows with level. For example, at level 250 of 500 the curve is read
    /// at 0.5; if that gives 0.5, then 0.5 * 100 = 50, plus 10 is 60, capped at 100, so 60. The
    /// cast truncates before scorePerEnemy (10) is added. Every other episode always scores
    /// scorePerEnemy.
    /// </summary>
    public int getScoreForEnemy()
    {
        if(EpisodeUI.Instance.currentEpisode == 1)
        {
            // The float cast on level avoids integer division, which would read the curve at 0 for
            // every level below maxLevel.
            return Mathf.Min((int)(curveScoreX.Evaluate((float)level / maxLevel) * maxScoreX) + scorePerEnemy, maxScoreX) ;
        }
        else
        {
            return scorePerEnemy;
        }
    }
 
    /// <summary>
    /// Any color other than Blue or Red counts toward the green counter gc.
    /// </summary>
    public void updateCounter(ColorType color)
    {
        Counter counter;
 
        if(color == ColorType.Blue)
        {
            counter = bc;
        }
        else if(color == ColorType.Red)
        {
            counter = rc;
        }
        else
        {
            counter = gc;
        }
        counter.increase(1);
    }
 
    public void enemyKilled(Enemy enemy)
    {
        EnemyGenerator.Instance.killEnemy(enemy);
        // Points are added before the level rises, so each kill pays at the level it was made at.
        score += getScoreForEnemy();
 
        count ++;
        // Because count is raised just before this check, the check always passes: every kill adds
        // one level and sets count back to 0.
        if(count >= 1)
        {
            level++;
            if(!enemy.isPowerMode)
            {
                // Killing a power-mode enemy raises the level but not the generator's levelSpeed.
                EnemyGenerator.Instance.levelSpeed ++;
            }
            count = 0;
        }
 
        updateCounter(enemy.type);
 
        audioController.enemyDestroyed();
 
        if(enemy.isPowerMode)
        {
            powerEnemeyKilled(enemy);
        }
    }
 
    /// <summary>
    /// Flags every enemy that is not yet dead with applyPowerUp, then hands the killed power enemy
    /// to EnemyGenerator.activatePowerUP as a coroutine.
    /// </summary>
    void powerEnemeyKilled(Enemy ek)
    {
        foreach(Enemy e in FindObjectsOfType<Enemy>())
        {
            if(!e.dead)
            {
                e.applyPowerUp = true;
            }
        }
        StartCoroutine(EnemyGenerator.Instance.activatePowerUP(ek));
    }
 
    /// <summary>
    /// Refreshes the score, multiplier and level texts every frame, so changes show without an
    /// explicit refresh.
    /// </summary>
    void Update()
    {
        updateUI();
    }
 
    public void heroKilled(Enemy enemy)
    {
        EnemyGenerator.Instance.killEnemy(enemy);
        // Every hero hit ends the run through gameOver.
        audioController.heroDestroyed();
 
        gameOver();
    }
 
    /// <summary>
    /// The rating and the records use this run's score. The save is written after the record,
    /// smiley and unlock updates, so all three persist together. Example: in episode 0 a score of
    /// 3200 gives 2 smileys, which beats a stored 1, unlocks episode 1 and is then saved.
    /// </summary>
    void gameOver()
    {
        isGameOver = true;
 
        textGameOver.gameObject.SetActive(true);
        textRestart.gameObject.SetActive(true);
        textScore.gameObject.SetActive(false);
        // The hidden score label still holds the final text, which is copied to the game-over
        // label.
        textScoreGameOver.text = textScore.text;
        textScoreGameOver.gameObject.SetActive(true);
 
        int smileyThisScore = 0;
 
        smileyThisScore = getSmileyForScore(score);
 
        smileyGameOver.showStars(smileyThisScore);
 
        foreach(GameObject go in restartSceneObjects)
        {
            go.SetActive(true);
        }
 
        foreach(Enemy e in FindObjectsOfType<Enemy>())
        {
            e.speed = 0;
            EnemyGenerator.Instance.killEnemy(e);
        }
 
        if(score > hightestScore)
        {
            hightestScore = score;
 
            Analytics.Instance.eventNewHighestScore(score);
 
            // Save new highest Score
            gameData.episodeData[EpisodeUI.Instance.currentEpisode].highestScore = hightestScore;
        }
 
        textHighest.text = "Highest: " + hightestScore;
 
        // Keeps the best smiley count ever reached and never lowers it.
        if(gameData.episodeData[EpisodeUI.Instance.currentEpisode].smileyHighest < smileyThisScore)
        {
            gameData.episodeData[EpisodeUI.Instance.currentEpisode].smileyHighest = smileyThisScore;
        }
        
        // One smiley or more opens the next episode; the bound check keeps the last episode from
        // indexing past the array.
        if(smileyThisScore >= 1 && EpisodeUI.Instance.currentEpisode + 1 < gameData.episodeData.Length)
        {
            // Unlock next episode
            gameData.episodeData[EpisodeUI.Instance.currentEpisode+1].locked = false;
        }
 
        SaveLoad.Save(gameData);
 
        buttonPause.SetActive(false);
 
        // Posts the stored best, not this run's score, so a weaker run reposts the old record.
        Leaderboard.Instance.recordScore(hightestScore, EpisodeUI.Instance.currentEpisode);
 
        Analytics.Instance.eventEnteredScene("game_over_scene");
 
        Ad.Instance.eventGameOver();
    }
 
    /// <summary>
    /// Episode 0 thresholds are 2000, 3000 and 5000, other episodes need ten times as much, and
    /// testSmiley swaps in 20, 30 and 50. Example: 25000 in episode 1 gives 1 smiley, and any score
    /// below the lowest threshold gives 0.
    /// </summary>
    public int getSmileyForScore(int score)
    {
        int smileyThisScore = 0;
 
        if(!testSmiley)
        {
            if(EpisodeUI.Instance.currentEpisode == 0 )
            {
                if(score >= 5000)
                {
                    smileyThisScore = 3;
                }
                else if (score >= 3000)
                {
                    smileyThisScore = 2;
                }
                else if (score >= 2000)
                {
                    smileyThisScore = 1;
                }
            }
            else
            {
                if(score >= 50000)
                {
                    smileyThisScore = 3;
                }
                else if (score >= 30000)
                {
                    smileyThisScore = 2;
                }
                else if (score >= 20000)
                {
                    smileyThisScore = 1;
                }
            }
        }
        else
        {
            if(score >= 50)
            {
                smileyThisScore = 3;
            }
            else if (score >= 30)
            {
                smileyThisScore = 2;
            }
            else if (score >= 20)
            {
                smileyThisScore = 1;
            }
        }
        return smileyThisScore;
    }
 
    public void eventCollided(Hero h, Enemy e)
    {
        // A matching hero and enemy color destroys the enemy; debugCollision makes every collision
        // count as a match.
        if(h.type == e.type || debugCollision)
        {
            // Kill enemy
            enemyKilled(e);
        }
        else
        {
            heroKilled(e);
        }
    }
 
    public void pauseClicked()
    {
        // Time.timeScale holds the pause state, toggling between 0 and 1 to freeze or resume
        // time-scaled play. isPaused mirrors it for other scripts such as SwapControllerSwipe2D.
        if(Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
            isPaused = false;
        }
        else
        {
            Time.timeScale = 0.0f;
            isPaused = true;
        }
 
        Analytics.Instance.eventPause(isPaused);
    }
 
    public void showHelp()
    {
        canvasTutorial.gameObject.SetActive(true);
        Analytics.Instance.eventTutorial(true);
    }
 
 
    public void exitHelp()
    {
        canvasTutorial.gameObject.SetActive(false);
        Analytics.Instance.eventTutorial(false);
    }
}
