using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// The episode screen: each episode's lock, best score and best smileys, and the buttons that start
/// a round.
/// </summary>
public class EpisodeUI : MonoBehaviour
{
    private static EpisodeUI instance;
 
    public int totalEpisodes = 3;
    public int currentEpisode;
 
    // One entry per episode
    public GameObject[] locks;
    public Text[] textHighest;
    public Smileys[] smileys;
 
    public EpisodeUI()
    {
        instance = this;
    }
 
    public static EpisodeUI Instance
    {
        get
        {
            return instance;
        }
    }
 
    void Start()
    {
        updateUI();
    }
 
    public void updateUI()
    {
        for(int i = 0 ; i < totalEpisodes ; i++)
        {
            GamePlay.EpisodeData ed = GamePlay.Instance.gameData.episodeData[i];
            locks[i].SetActive(ed.locked);
            textHighest[i].text = "Highest: " + ed.highestScore;
            smileys[i].showStars(ed.smileyHighest);
        }
    }
 
    /// <summary>
    /// Called by the episode buttons. A locked episode does nothing.
    /// </summary>
    public void episodeClicked(int episode)
    {
        if(GamePlay.Instance.gameData.episodeData[episode].locked)
        {
            return;
        }
 
        currentEpisode = episode;
        GamePlay.Instance.startGame();
    }
}
