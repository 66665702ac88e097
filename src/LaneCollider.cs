/*
 * Holds the hero standing on this lane; SwapControllerSwipe rewrites it on every swap.
 */
using UnityEngine;
 
public class LaneCollider : MonoBehaviour
{
    public Hero hero;
 
 
 
    void Start()
	{
    }
 
	void Update()
	{
    }
}
