/*
 * Keeps one persistent sound object that saves an on/off setting in PlayerPrefs, shows that
 * setting on its button image and plays clips only while sound is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour 
{ 
	public AudioClip[] audioClip; 
	public AudioSource audio; 

	public int soundOn;
	public Sprite[] spriteImages;
	public AudioSource audio2;

	public static SoundController instance = null;

	void Start () 
	{

		if (instance == null){
			instance = this;
		}
		else if (instance != null){
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);

		// Restores the setting saved under the key Sound and falls back to the inspector value; 1
		// means on, 0 means off.
		soundOn = PlayerPrefs.GetInt("Sound", soundOn);
	}
		

	void Update () 
	{
		if (soundOn == 1) {
			gameObject.GetComponent<Image> ().sprite = spriteImages [1];
		} else if (soundOn == 0) {
			gameObject.GetComponent<Image> ().sprite = spriteImages [0];
		}
	}

	 
	public void PlaySingle(int clip) 
	{
		if (soundOn == 1) {
			audio.clip = audioClip [clip]; 
			audio.PlayOneShot (audio.clip); 
		}
	}

	/// <summary>
	/// The clip argument is not read: audioClip[3] always plays on audio2 through Play, which
	/// restarts it rather than layering copies.
	/// </summary>
	public void PlaySingle2(int clip) 
	{
		if (soundOn == 1) 
		{
			audio2.clip = audioClip [3];
			audio2.Play ();
		} 
	}

	/// <summary>
	/// PlaySingle(0) runs after the flip, so the click sound plays only when switching sound on.
	/// </summary>
	public void SoundOnandOff() 
	{
		if (soundOn == 1) {
			soundOn = 0;
			PlayerPrefs.SetInt ("Sound", soundOn);
			PlaySingle (0); 
		} else if (soundOn == 0) {
			soundOn = 1;
			PlayerPrefs.SetInt ("Sound", soundOn);
			PlaySingle (0);
		}
	}
} 
