/*
 * Shows the screen reached after a bomb hit: it reads progress that other scenes saved in
 * PlayerPrefs, shows the current score, and offers retry, new game and quit buttons. Start caches
 * the score, high score, target and button sizes that OnGUI then uses. Each button rewrites
 * PlayerPrefs before leaving, so the next scene sees only the keys kept here.
 */
using UnityEngine;

public class BombHit : MonoBehaviour {
	
	int score;
	public Texture2D background;
	public GUIStyle textStyle;
	public int lastLevelScore;
	public GUIStyle restartStyle;
	public GUIStyle retryStyle;
	public GUIStyle quitStyle;
	public GUIStyle newgameStyle;
	int highScore;
	int buttonHeight;
	int buttonWidth;
	int target;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;

	// Use this for initialization
	void Start () {
		// The score held at the end of the last cleared stage; retry rewinds Score to this value.
		lastLevelScore = PlayerPrefs.GetInt ("LevelEndScore", 0);
		score = PlayerPrefs.GetInt ("Score", 0);
		highScore = PlayerPrefs.GetInt ("HighScore", 0);
		target = PlayerPrefs.GetInt ("Target", 0);
		buttonHeight = Screen.height / 12;
		// Button width keeps a fixed 3.54 ratio to height; on a 1080-pixel-tall screen the height
		// is 90 and the width truncates from 318.6 to 318.
		buttonWidth = (int)(buttonHeight * 3.54f);
		GameObject.Find ("Admob").SendMessage ("ShowInterstitial");
	}
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);
		GUI.BeginGroup (new Rect (Screen.width/2-buttonWidth/2, Screen.height/5.5f, buttonWidth, Screen.height-((Screen.height/5.5f))));
		
		GUI.Label (new Rect (0, 0, buttonWidth, 40), "Booom !!!", textStyle);
		GUI.Label (new Rect (0, 40, buttonWidth, 40), "Score " + score.ToString (), textStyle);	
		
		if (GUI.Button (new Rect (0, 100, buttonWidth, buttonHeight), "", retryStyle)) {
			PlayerPrefs.SetInt("Score",lastLevelScore); 
			int level = PlayerPrefs.GetInt("Level",1);
			// The feature flags are derived again from the stored level so the replayed stage gets
			// the same shield, bomb and bonus setup.
			if (level >= shieldLevel)
				PlayerPrefs.SetInt("isShield",1);
			if (level >= bombLevel)
				PlayerPrefs.SetInt ("isBomb",1);
			// This branch only sets flags to 1; it does not clear flags already stored.
			if (level % bonusLevelInterval == 0)
				PlayerPrefs.SetInt("isBonus",1);
			Application.LoadLevel ("Main");
		}
		if (GUI.Button (new Rect (0, buttonHeight + 115, buttonWidth, buttonHeight), "", newgameStyle)) {
			// Wipes every stored key, then writes back only the high score so it survives a new
			// game.
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("HighScore", highScore);
			Application.LoadLevel ("Startup");
		}
		if (GUI.Button (new Rect (0, (2 * buttonHeight) + 130, buttonWidth, buttonHeight), "", quitStyle)) {
			int savedLevel = PlayerPrefs.GetInt ("Level", 1);
			int endscore = PlayerPrefs.GetInt ("LevelEndScore", 0);
			// Level, end score and target are read before DeleteAll so they can be written back
			// after it as a resume point.
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("Level", savedLevel);
			PlayerPrefs.SetInt ("LevelEndScore", endscore);
			PlayerPrefs.SetInt ("HighScore", highScore);
			PlayerPrefs.SetInt ("Target", target);		
			Application.Quit ();
		}
		GUI.EndGroup ();
	}

}
