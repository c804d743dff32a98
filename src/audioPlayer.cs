/*
 * Keeps a mute flag and a volume in PlayerPrefs, restores them on Awake, toggles mute from a
 * corner button in the Startup scene, and plays swipe or button clips through another object's
 * AudioSource unless muted. isMute is the live flag, and is_Mute mirrors the stored string.
 */
using UnityEngine;

public class audioPlayer : MonoBehaviour {

	public Texture muteTexture;
	public Texture unmuteTexture;
	private Texture volTexture;
	public bool isMute;
	public string is_Mute;
	public GameObject v;
	public AudioClip swipeSound;
	public AudioClip buttonSound;
	public GUIStyle emptyStyle;
	public int guiDepth = 1;

	
	public virtual void Awake () {
		guiDepth = 0;
		// Mute is stored as the string "true" or "false", which bool.Parse reads back.
		if (PlayerPrefs.HasKey ("isMute")) {
			is_Mute = PlayerPrefs.GetString ("isMute");
			isMute = bool.Parse(is_Mute);
			if (isMute == true) {
				volTexture = muteTexture;
				AudioListener.volume = 0;
			}
			if (isMute == false) {
				volTexture = unmuteTexture;
				AudioListener.volume = 1;
				this.audio.volume = PlayerPrefs.GetFloat ("volume");
			}
		}
		else {
			// On the first run, stores the defaults (0.7 volume, unmuted) before applying them.
			PlayerPrefs.SetFloat ("volume", 0.7f);
			PlayerPrefs.SetString ("isMute", "false");
			is_Mute = PlayerPrefs.GetString ("isMute");
			volTexture = unmuteTexture;
			AudioListener.volume = 1;
			this.audio.volume = PlayerPrefs.GetFloat ("volume");
		}
	}
	
	public virtual void OnGUI () {
		GUI.depth = guiDepth;
		string levelName = Application.loadedLevelName;
		if (levelName == "Startup") {
			// A square 70-pixel button sits 10 pixels in from the bottom-right corner, and a click
			// flips mute and saves it.
			if (GUI.Button (new Rect (Screen.width - 80, Screen.height - 80, 70, 70), volTexture, emptyStyle)) {
				if (isMute == true) {
					isMute = false;
					volTexture = unmuteTexture;
					AudioListener.volume = 1;
					PlayerPrefs.SetString ("isMute", "false");
					this.audio.volume = PlayerPrefs.GetFloat ("volume");
					is_Mute = PlayerPrefs.GetString ("isMute");
				}
				else {
					isMute = true;
					volTexture = muteTexture;
					AudioListener.volume = 0;
					PlayerPrefs.SetString ("isMute", "true");
					is_Mute = PlayerPrefs.GetString ("isMute");
				}
			}
		}
	}
	
	public virtual void playSound (string sound) {
		// Any name other than "swipe" or "button" plays nothing.
		if (isMute == false) {
			AudioSource aSource = v.GetComponent<AudioSource> ();
			if (sound == "swipe") {
				aSource.clip = swipeSound;
				aSource.Play ();
			}
			else if (sound == "button") {
				aSource.clip = buttonSound;
				aSource.Play ();
			}
		}
	}
}
