using UnityEngine;

/// <summary>
/// Plain data holder; its public fields are serialized, so values come from the Inspector.
/// </summary>
public class JellyFish : MonoBehaviour {
	public GameObject top;
	public GameObject mid;
	public GameObject bottom;
	public float delMidY;
	public float delBottomY;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
