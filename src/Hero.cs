/*
 * Marks a hero by its color and tests whether a screen point lies on its 2D collider.
 */
using UnityEngine;
 
public class Hero : MonoBehaviour
{
    public ColorType type;
 
 
 
    void Start()
	{
    }
 
    public bool checkHit(Vector3 m)
    {
        // A zero-direction RaycastAll acts as a point query; the method returns true if any
        // collider there belongs to this hero.
        RaycastHit2D[] raycastHitArray = Physics2D.RaycastAll(m, Vector2.zero);
        foreach(RaycastHit2D rh2d in raycastHitArray)
        {
            if(rh2d.collider.GetComponent<Hero>() == this)
            {
                return true;
            }
        }
 
        return false;
    }
}
