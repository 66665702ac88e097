using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
 
public class Utility : MonoBehaviour
{
    public Utility()
    {
    }
 
    /*
     * Returns a bounded value (from min to max)
    */
    public static void boundValueMinMax(ref int value, int min, int max)
    {
        // Clamps value into min..max in place. For example, 15 with 0..10 becomes 10. If min
        // exceeds max, the result is max.
        value = Mathf.Max(value, min);
        value = Mathf.Min(value, max);
    }   
 
    public static void boundValueMinMax(ref float value, float min, float max)
    {
        value = Mathf.Max(value, min);
        value = Mathf.Min(value, max);
    }   
 
    /*
     * Returns the range between ranges
     * 
     * @Params
     * d1..d2 = original data
     * r1..r2 = new range
     * p = point in the range d1..d2
    */
    public static float range(float d1, float d2, float r1, float r2, float p)
    {
        // Maps p linearly from d1..d2 to r1..r2 after clamping p into that range, in either
        // direction. For example, 0..10 to 100..200 maps 5 to 150, and 12 clamps to 10, giving
        // 200. When d1 equals d2 nothing is clamped, and the float division gives infinity or NaN.
        if(d1 < d2)
        {
            if(p < d1)
            {
                p = d1;
            }
            if(p > d2)
            {
                p = d2;
            }
        }
        else if (d1 > d2)
        {
            if (p > d1)
            {
                p = d1;
            }
            if (p < d2)
            {
                p = d2;
            }
        }
        return (r2 - r1)/ (d2 - d1) * (p - d1) + r1;
    }
 
    /// <summary>
    /// Weighted random pick over keys in dictionary enumeration order. For example, weights {1: 1,
    /// 2: 3} give a total of 4; an idx below 1 picks 1, otherwise 2. An empty dictionary or
    /// all-zero weights return 0.
    /// </summary>
    public static int chooseFromDensity(Dictionary <int, float> final_matrix)
    {
        float weight_range = 1.0f;
 
        // Weight range comes from sum of (weight / movement speed)
        // increaseing says like (weighting a / speed), in other words, the slower an enemy is, hte higher this weight range is.
      float totalWeight = 0;
        foreach (int value in final_matrix.Keys)
        {
            float weight = final_matrix[value];
            totalWeight += weight * weight_range;
        }
 
        // idx is picked evenly from 0 to totalWeight.
        float idx = chooseValue (totalWeight);
 
      float weightSum = 0;
        foreach (int value in final_matrix.Keys)
        {
            float weight = final_matrix[value];
            weightSum += weight*weight_range;
         
            if (idx < weightSum)
                return value;
        }
 
        return 0;
    }
 
    public static object chooseFromDensity(Dictionary <object, float> final_matrix)
    {
        float weight_range = 1.0f;
 
        // Weight range comes from sum of (weight / movement speed)
        // increaseing says like (weighting a / speed), in other words, the slower an enemy is, hte higher this weight range is.
        float totalWeight = 0;
        foreach (object value in final_matrix.Keys)
        {
            float weight = final_matrix[value];
            totalWeight += weight * weight_range;
        }
 
        float idx = chooseValue (totalWeight);
 
        float weightSum = 0;
        foreach (object value in final_matrix.Keys)
        {
            float weight = final_matrix[value];
            weightSum += weight*weight_range;
            if (idx < weightSum)
                return value;
        }
 
        // Returns a boxed int 0, not null.
        return 0;
    }
 
    private static float chooseValue(float totalWeight)
    {
        if(totalWeight > 0 )
        {
           // Grab a number out of totalWeight
            // ex: totalWeight = 3, so 0 to 3 is our range.
            return UnityEngine.Random.Range(0f, 1f) * totalWeight;
         }
 
        return 0;
    }
}
