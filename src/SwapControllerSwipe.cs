/*
 * Lets the player drag between lanes to swap heroes, using 3D raycasts from the main camera
 * against LaneCollider objects. Pressing selects the lane under the pointer, saves its hero's
 * color and dims that hero. Releasing restores full alpha on every Hero and, if a lane is under
 * the pointer and a selection exists, swaps the two heroes' positions and lane references. reset
 * puts back the saved color and clears the selection.
 */
using UnityEngine;
 
public class SwapControllerSwipe : MonoBehaviour
{
    private static SwapControllerSwipe instance;
 
    // Mouse down => Select Hero
    private LaneCollider currentSelectedHero;
    /// <summary>
    /// The hero's color from before the dim, restored by reset.
    /// </summary>
    private Color c;
 
    public SwapControllerSwipe()
    {
        instance = this;
    }
 
    public static SwapControllerSwipe Instance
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
            currentSelectedHero.hero.renderer.material.color = c;
        currentSelectedHero = null;
    }
 
    void Update()
    {
        if (Input.GetMouseButtonDown (0))
        {
            Vector3 m = Input.mousePosition;
            // We need to actually hit an object
            RaycastHit[] rh;
            Ray ray = Camera.main.ScreenPointToRay(m);
            rh = Physics.RaycastAll(ray);
            // If several lane colliders are hit, each one overwrites the selection, so the last
            // hit wins.
            foreach(RaycastHit h in rh)
            {
                if(h.collider.GetComponent<LaneCollider>())
                {
                        LaneCollider lc = h.collider.GetComponent<LaneCollider>();
                        Hero newHero = lc.hero;
                        Debug.Log("Selecting hero:  " + newHero.type);
 
                        currentSelectedHero = lc;
                        c = newHero.renderer.material.color;
 
                        Color newColor = newHero.renderer.material.color;
                        newColor.a = 0.3f;
                        newHero.renderer.material.color = newColor;
                }
            }
 
 
        }
        else if (Input.GetMouseButtonUp (0))
        {
            Hero[] heroes = FindObjectsOfType <Hero>();
            foreach(Hero hh in heroes)
            {
                // This local c hides the field c, so the saved color is left untouched.
                Color c = hh.renderer.material.color;
                c.a = 1.0f;
                hh.renderer.material.color = c;
            }
 
            Vector3 m = Input.mousePosition;
            // We need to actually hit an object
            RaycastHit[] rh;
            Ray ray = Camera.main.ScreenPointToRay(m);
            rh = Physics.RaycastAll(ray);
            foreach(RaycastHit h in rh)
            {
                if(h.collider.GetComponent<LaneCollider>())
                {
                    LaneCollider lc = h.collider.GetComponent<LaneCollider>();
                    Hero newHero = lc.hero;
 
                    // Swap ONLY if we have current 
                    if(currentSelectedHero != null)
                    {
                        // Example: lane A is selected with hero X and the press is released over
                        // lane B with hero Y. Y moves to X's old position and X to Y's, then lane
                        // B points to X and lane A to Y, so each lane again names the hero
                        // standing on it. Clearing the selection stops later lanes in the same hit
                        // list from swapping again.
                        Vector3 temp = newHero.transform.position;
 
                        newHero.transform.position = currentSelectedHero.hero.transform.position;
                        currentSelectedHero.hero.transform.position = temp;
                        lc.hero = currentSelectedHero.hero;
                        currentSelectedHero.hero = newHero;
 
                        currentSelectedHero = null;
                    }
                }
            }
        }
    }
}
