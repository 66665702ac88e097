/*
 * Sends screen views and game events to Google Analytics through the assigned googleAnalytics
 * component, reached via the static Instance. Toggle events report their flag as a text action
 * such as "On"/"Off" or "Opened"/"Closed".
 */
using UnityEngine;

public class Analytics : MonoBehaviour {
	private static Analytics instance;
	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// Whichever instance is constructed last becomes the one Instance returns.
	/// </summary>
	public Analytics() {
		instance = this;
	}

	public static Analytics Instance {
		get {
			return instance;
		}
	}

	void Start() {
	}

	void Update() {
	}

	public void eventEnteredScene(string scene_name) {
		googleAnalytics.LogScreen(scene_name);
	}

	/// <summary>
	/// The score is cast to long, dropping its fraction, so 12.9 is sent as 12.
	/// </summary>
	public void eventNewHighestScore(float score) {
		googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Score")
				.SetEventAction("Break Record")
				.SetEventLabel("New Highest Score")
				.SetEventValue((long)score));
	}

	public void eventTutorial(bool onOrOff) {
		googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Tutorial")
				.SetEventAction(onOrOff ? "Opened" : "Closed"));
	}

	public void eventSound(bool onOrOff) {
		googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Sound")
				.SetEventAction(onOrOff ? "On" : "Off"));
	}

	public void eventPause(bool onOrOff) {
		googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Pause")
				.SetEventAction(onOrOff ? "On" : "Off"));
	}
}
