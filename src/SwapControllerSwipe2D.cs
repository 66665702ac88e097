/*
 * Lets the player grab a living Enemy under the pointer and drag it, using 2D point raycasts in
 * screen coordinates. Pressing picks the first non-dead enemy hit, saves its Image color and dims
 * it. While the button is held the enemy follows the mouse position, and releasing restores the
 * color and drops it. Input is ignored while GamePlay reports game over or pause.
 */
using UnityEngine;
 
public class SwapControllerSwipe2D : MonoBehaviour
{
    private static SwapControllerSwipe2D instance;
    public Hero left;
    public Hero mid;
    public Hero right;
 
    // Mouse down => Select Hero
    private Enemy currentSelected;
    private Color c;
 
    public SwapControllerSwipe2D()
    {
        instance = this;
    }
 
    public static SwapControllerSwipe2D Instance
    {
        get
        {
            return instance;
        }
    }
 
    // Reset to idle
    public void reset()
    {
        if(currentSelected)
            currentSelected.GetComponent<UnityEngine.UI.Image>().color = c;
 
        currentSelected = null;
    }
 
    /// <summary>
    /// Splits the screen into thirds by x. Example: on a 900-pixel-wide screen, x = 450 falls
    /// between 300 and 600 and returns mid, while x = 600 or more returns right.
    /// </summary>
    Hero getHeroAt(Vector3 m)
    {
        if(m.x < Screen.width/3f)
        {
            return left;
        }
        else if(m.x < Screen.width * 2/3f)
        {
            return mid;
        }
        else
        {
            return right;
        }
    }
 
    void Update()
    {
        if(GamePlay.Instance.isGameOver)
        {
            return;
        }
 
        if(GamePlay.Instance.isPaused)
        {
            return;
        }
 
        if (Input.GetMouseButtonDown (0))
        {
            Vector3 m = Input.mousePosition;
            RaycastHit2D[] rh;
            rh = Physics2D.RaycastAll(m, Vector2.zero);
            foreach(RaycastHit2D h in rh)
            {
                if(h.collider.GetComponent<Enemy>())
                {
                        Enemy e = h.collider.GetComponent<Enemy>();
                    if(e.dead)
                        continue;
 
                        currentSelected = e;
 
                        Color nc = e.GetComponent<UnityEngine.UI.Image>().color;
                    c = nc;
                        nc.a = 0.3f;
                        currentSelected.GetComponent<UnityEngine.UI.Image>().color = nc;
                    break;
                }
            }
 
            // The swap-start sound plays on every press, whether or not an enemy was picked.
            GamePlay.Instance.audioController.swapStarted();
         }
         else if (Input.GetMouseButtonUp (0))
         {
            GamePlay.Instance.audioController.swapEnded();
            if(currentSelected != null)
            {
                currentSelected.GetComponent<UnityEngine.UI.Image>().color = c;
            }
 
            currentSelected = null;
         }
         else if (Input.GetMouseButton (0))
         {
            // Stops moving an enemy that died while held.
            if(currentSelected != null && !currentSelected.dead)
            {
                currentSelected.transform.position = Input.mousePosition;
            }
         }
    }
}
