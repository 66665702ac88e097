/*
 * Swaps two heroes when the player taps them in turn, using a 3D raycast from the main camera. The
 * first tap on a Hero selects it, saves its color and dims it. The next tap on any Hero swaps
 * their positions and restores the color. Tapping the selected hero again swaps it with itself, so
 * nothing moves but the selection clears.
 */
using UnityEngine;
 
public class SwapControllerTouch : MonoBehaviour
{
    private static SwapControllerTouch instance;
 
    // Mouse down => Select Hero
    private Hero currentSelectedHero;
    private Color c;
 
    public SwapControllerTouch()
    {
        instance = this;
    }
 
    public static SwapControllerTouch Instance
    {
        get
        {
            return instance;
        }
    }
 
    // Reset to idle
    public void reset()
    {
        if(currentSelectedHero != null)
            currentSelectedHero.renderer.material.color = c;
        currentSelectedHero = null;
    }
 
    void Update()
    {
        if (Input.GetMouseButtonDown (0))
        {
            Vector3 m = Input.mousePosition;
            // We need to actually hit an object
            RaycastHit hit;
            // Physics.Raycast returns only the nearest hit, so a hero behind another collider
            // cannot be picked.
            if (Physics.Raycast (Camera.main.ScreenPointToRay (m), out hit) && hit.collider.GetComponent <Hero>())
            {
                Hero newHero = hit.collider.GetComponent <Hero>();
                if (currentSelectedHero == null)
                {
                    // We would like to move this Hero
                    currentSelectedHero = newHero;
                    c = newHero.renderer.material.color;
 
                    Color newColor = newHero.renderer.material.color;
                    newColor.a = 0.3f;
                    newHero.renderer.material.color = newColor;
                }
                else
                {
                    // Swap 2 heroes
                    Vector3 temp = newHero.transform.position;
                    newHero.transform.position = currentSelectedHero.transform.position;
                    currentSelectedHero.transform.position = temp;
 
                    currentSelectedHero.renderer.material.color = c;
                    currentSelectedHero = null;
                }
            }
        }
    }
}
