using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// Generates enemies at the top of the lanes while a round runs. Speed grows with levelSpeed, and
/// the delay between enemies is read from curveDelay.
/// </summary>
public class EnemyGenerator : MonoBehaviour
{
    private static EnemyGenerator instance;
 
    // Inactive enemy in the scene that every new enemy copies
    public GameObject enemyTemplate;
 
    // Seconds between enemies, read at levelSpeed / maxLevelSpeed
    public AnimationCurve curveDelay;
 
    // Speed runs from minSpeed at levelSpeed 0 to maxSpeed at maxLevelSpeed.
    public float minSpeed = 150;
    public float maxSpeed = 600;
    public int maxLevelSpeed = 100;
 
    // One enemy in powerDensity is a power enemy.
    public int powerDensity = 10;
 
    public int levelSpeed;
 
    // True while no generation routine runs
    public bool isFinished = true;
 
    public EnemyGenerator()
    {
        instance = this;
    }
 
    public static EnemyGenerator Instance
    {
        get
        {
            return instance;
        }
    }
 
    public void reset()
    {
        levelSpeed = 0;
    }
 
    public void killEnemy(Enemy e)
    {
        e.dead = true;
        Destroy(e.gameObject);
    }
 
    /// <summary>
    /// Runs until game over, then reports isFinished.
    /// </summary>
    public IEnumerator routineEnemyGenCurve()
    {
        isFinished = false;
        while(!GamePlay.Instance.isGameOver)
        {
            generateEnemy();
            yield return new WaitForSeconds(curveDelay.Evaluate((float)levelSpeed / maxLevelSpeed));
        }
        isFinished = true;
    }
 
    void generateEnemy()
    {
        Dictionary<int, float> densityColor = new Dictionary<int, float>();
        densityColor.Add((int)ColorType.Red, 1);
        densityColor.Add((int)ColorType.Green, 1);
        densityColor.Add((int)ColorType.Blue, 1);
 
        Dictionary<int, float> densityPower = new Dictionary<int, float>();
        densityPower.Add(0, powerDensity - 1);
        densityPower.Add(1, 1);
 
        GameObject go = Instantiate(enemyTemplate);
        go.SetActive(true);
 
        Enemy e = go.GetComponent<Enemy>();
        e.type = (ColorType)Utility.chooseFromDensity(densityColor);
        e.isPowerMode = Utility.chooseFromDensity(densityPower) == 1;
        e.speed = Utility.range(0, maxLevelSpeed, minSpeed, maxSpeed, levelSpeed);
 
        int lane = Random.Range(0, 3);
        go.transform.position = new Vector3(Screen.width * (lane + 0.5f) / 3f, Screen.height, 0);
 
        Color[] colors = { Color.red, Color.green, Color.blue };
        go.GetComponent<Image>().color = colors[(int)e.type];
    }
 
    /// <summary>
    /// Kills, one a frame, every enemy that GamePlay marked when the power enemy ek died and that
    /// is still alive.
    /// </summary>
    public IEnumerator activatePowerUP(Enemy ek)
    {
        foreach(Enemy e in FindObjectsOfType<Enemy>())
        {
            yield return null;
            if(e.applyPowerUp && !e.dead)
            {
                GamePlay.Instance.enemyKilled(e);
            }
        }
    }
}
