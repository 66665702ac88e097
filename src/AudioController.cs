/*
 * Keeps the "sound" setting in PlayerPrefs and applies it to background music, one-shot effect
 * clips and the on/off indicator images; toggling flips the flag, saves it and reports it to
 * Analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour {
	public AudioSource sourceBackground;
	public AudioClip clipStarSuccess;
	public AudioClip clipStarFault;
	public AudioClip clipSwipeStart;
	public AudioClip clipSwipeEnd;
	public Image[] soundOn;
	public Image[] soundOff;

	public bool playSound = true;
	/// <summary>
	/// Defaults to true, so the swipe clips stay silent unless this is cleared.
	/// </summary>
	public bool disableSounds = true;

	// Use this for initialization
	void Start () {
		// The preference is read first, so the music and images below reflect the saved setting
		// rather than the field default.
		fetchPrefs ();
		refreshSoundComponents ();
		saveSettings ();

		refreshImageSound ();
	}

	/// <summary>
	/// A missing key counts as sound on and writes 1; any stored value other than 0 also means on.
	/// </summary>
	public void fetchPrefs() {
		// sound info
		if (PlayerPrefs.HasKey ("sound")) {
			if(PlayerPrefs.GetInt("sound") == 0) {
				playSound = false;
			}
			else {
				playSound = true;
			}
		}
		else {
			playSound = true;
			PlayerPrefs.SetInt("sound", 1);
		}
	}

	private void refreshSoundComponents() {
		// sound
		if (playSound) {
			sourceBackground.enabled = true;
		}
		else {
			sourceBackground.enabled = false;
		}
	}

	public void saveSettings() {
		PlayerPrefs.SetInt ("sound", playSound ? 1 : 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Music, saved value and images are updated before the new state is sent to Analytics.
	/// </summary>
	public void toggleAudio() {
		playSound = !playSound;
		refreshSoundComponents ();
		saveSettings ();

		refreshImageSound ();

		// analytics
		Analytics.Instance.eventSound(playSound);
	}
	
	public void enemyDestroyed() {
		if(playSound) {
			AudioSource.PlayClipAtPoint (clipStarSuccess, transform.position, 0.35f);
		}
	}

	public void heroDestroyed() {
		if(playSound) {
			AudioSource.PlayClipAtPoint(clipStarFault, transform.position);
		}
	}

	public void swapStarted() {
		if(playSound && !disableSounds) {
			AudioSource.PlayClipAtPoint(clipSwipeStart, transform.position);
		}
	}

	public void swapEnded() {
		if(playSound && !disableSounds) {
			AudioSource.PlayClipAtPoint(clipSwipeEnd, transform.position);
		}
	}

	/// <summary>
	/// Exactly one of the two image sets is active, with soundOn shown while sound plays.
	/// </summary>
	public void refreshImageSound() {
		if (playSound) {
			foreach(Image im in soundOff) {
				im.gameObject.SetActive(false);
			}
			foreach(Image im in soundOn) {
				im.gameObject.SetActive(true);
			}
		}
		else {
			foreach(Image im in soundOff) {
				im.gameObject.SetActive(true);
			}
			foreach(Image im in soundOn) {
				im.gameObject.SetActive(false);
			}
		}
	}
}
