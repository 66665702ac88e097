/*
 * Shows a rating as a row of images by opacity: reset dims all of them to alpha 0.2, and
 * showStars(num) makes the first num opaque and dims the rest. With three images, showStars(2)
 * leaves the third dim; num must not exceed smileys.Length.
 */
using UnityEngine;
using UnityEngine.UI;
 
 
public class Smileys : MonoBehaviour {
 
    public Image[] smileys;
 
    public void reset()
    {
        for(int i = 0 ; i < smileys.Length ; i++)
        {
		Color c = smileys[i].color;
		c.a = 0.2f;
            smileys[i].color = c;
        }
    }
    
    public void showStars(int num)
    {
        int i = 0;
        
        Color c;
        for(i = 0; i < num ; i++)
        {
            c = smileys[i].color;
            c.a = 1.0f;
            smileys[i].color = c;
        }
 
        for(; i < smileys.Length ; i++)
        {
            c = smileys[i].color;
            c.a = 0.2f;
            smileys[i].color = c;
        }    
    }
}
