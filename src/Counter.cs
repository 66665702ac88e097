using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// Counts the enemies of one colour killed in a round and shows the count.
/// </summary>
public class Counter : MonoBehaviour
{
    public Text textCount;
 
    private int count;
 
    public void reset()
    {
        count = 0;
        textCount.text = "" + count;
    }
 
    public void increase(int amount)
    {
        count += amount;
        textCount.text = "" + count;
    }
}
