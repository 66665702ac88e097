using UnityEngine;
 
/// <summary>
/// A falling enemy. Its position is in screen pixels, and it collides with a hero when the hero's
/// 2D collider holds that position.
/// </summary>
public class Enemy : MonoBehaviour
{
    public ColorType type;
 
    // Screen pixels a second
    public float speed;
 
    public bool dead;
    public bool isPowerMode;
 
    // Set when a power enemy is killed; the generator's power-up then clears this enemy.
    public bool applyPowerUp;
 
    void Update()
    {
        if(dead)
        {
            return;
        }
 
        transform.position = transform.position + new Vector3(0, -speed * Time.deltaTime, 0);
 
        foreach(Hero h in new Hero[] { GamePlay.Instance.r, GamePlay.Instance.g, GamePlay.Instance.b })
        {
            // Either outcome kills this enemy, so it collides only once.
            if(h.checkHit(transform.position))
            {
                GamePlay.Instance.eventCollided(h, this);
                return;
            }
        }
    }
}
