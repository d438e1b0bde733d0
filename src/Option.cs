/*
 * Applies and toggles the sound setting and the facebook button, and opens outside pages. volume
 * and facebook are 0/1 flags that NewIconHandle loads and saves inside the premium item counts,
 * then applies through StartSettingSound and FaceBook.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour {
	public TouchGold touchGold;
	public Image sound;
	public Sprite soundOn;
	public Sprite soundOff;
    public int volume;
	public int facebook;
	public NewIconHandle nih;
	public GameObject facebookButton;
	public AudioSource popUpSound;
	public AudioSource touchGoldSound;
	
	/// <summary>
	/// Flips the flag and sets every AudioSource found to the new volume. popUpSound is also set
	/// directly, which reaches it when it sits on an inactive object that FindObjectsOfType does
	/// not return.
	/// </summary>
	public void SoundOnOff () {
		AudioSource[] audioSources = FindObjectsOfType<AudioSource> ();
		if (volume ==1) {
			sound.sprite = soundOff;
			foreach (AudioSource audioSource in audioSources) {
				audioSource.volume =0;
				popUpSound.volume = 0;
				volume = 0;
			}
		} else if (volume == 0) {
			sound.sprite = soundOn;
			foreach (AudioSource audioSource in audioSources) {
				audioSource.volume = 1;
				popUpSound.volume = 1;
				volume = 1;
			}
		}
	}
	public void StartSettingSound(){
	AudioSource[] audioSources = FindObjectsOfType<AudioSource> ();
		if(volume == 0){
		foreach (AudioSource audioSource in audioSources) {
				audioSource.volume = 0;
			popUpSound.volume = 0;
			touchGoldSound.volume = 0;
			}
			sound.sprite = soundOff;
		}
		else if (volume == 1) {
			foreach (AudioSource audioSource in audioSources) {
				audioSource.volume = 1;
				popUpSound.volume = 1;
			    touchGoldSound.volume = 1;
			}
				sound.sprite = soundOn;
		}
	}
	public void FaceBook () {
		if (facebook == 0) {
			facebookButton.gameObject.SetActive (true);
		} else if (facebook == 1) {
			facebookButton.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Grants 5 diamonds, sets the flag and saves before it opens the page, so the reward and the
	/// hidden button persist even if the app is closed while the page is open.
	/// </summary>
	public void FaceBookLink () {
		touchGold.diamond += 5;
		facebook = 1;
		nih.Save ();
		FaceBook ();
		Application.OpenURL ("https://www.facebook.com/minono/");
	}
	public void Community () {
		Application.OpenURL ("http://community.example/game-cafe");
	}

	public void Review () {
		Application.OpenURL ("market://details?id=com.Minono.PresidentMaker");
	}
}
