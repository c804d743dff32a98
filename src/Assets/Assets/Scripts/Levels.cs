/*
 * Decides at stage end whether the stage was cleared by comparing the stored Score to a target
 * derived from the level, then draws the matching result screen. Start does the bookkeeping: on a
 * clear it saves the end score and high score, advances the level and computes the next target,
 * and it sets the shield, bomb and bonus flags from the level. OnGUI only draws buttons. The
 * advanced level reaches PlayerPrefs only when the next button is pressed. Restart and quit wipe
 * PlayerPrefs but carry over chosen keys such as volume, mute and high score.
 */
using UnityEngine;

public class Levels : MonoBehaviour {
	
	int level;
	int score;
	bool clear;
	int lastLevelScore;
	int incFactor;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;
	int highScore;
	int buttonHeight;
	int buttonWidth;
	int target;

	public Texture2D background;
	public GUIStyle textStyle;
	public GUIStyle restartStyle;
	public GUIStyle retryStyle;
	public GUIStyle nextStyle;
	public GUIStyle quitStyle;
	public bool showAds;
	
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		score = PlayerPrefs.GetInt ("Score", 0);
		lastLevelScore = PlayerPrefs.GetInt ("LevelEndScore", 0);
		level   = PlayerPrefs.GetInt ("Level", 1);
		incFactor = 15;
		if (level == 1) {
			target = 50;		
		} else {
			// The target grows with the square of the level: level 2 gives 2 * (40 + 2 * 15) =
			// 140, and level 3 gives 3 * (40 + 45) = 255.
			target = level * (40 + level * incFactor);
		}
		// A score strictly above the target clears the stage, and a level divisible by 4 clears
		// whatever the score. At level 2, a score of 150 clears and 140 does not.
		if (score > target || level % 4 == 0) {
			clear = true;			
			PlayerPrefs.SetInt ("LevelEndScore", score);
			int highscore = PlayerPrefs.GetInt ("HighScore", 0);
			if (score > highscore) {
				PlayerPrefs.SetInt ("HighScore", score);
			}
			// level now names the next stage, so the clear labels show level - 1 as the stage just
			// finished.
			level++;				
			PlayerPrefs.SetInt ("wall", 1);
			target = level * (40 + level * incFactor);
		}
		
		// These checks use the level after any advance, so the flags match the stage about to be
		// played.
		if(level >= shieldLevel){
			PlayerPrefs.SetInt ("isShield",1); 
		}
		
		if (level >= bombLevel)
			PlayerPrefs.SetInt ("isBomb",1);
		if (level % bonusLevelInterval == 0)
			PlayerPrefs.SetInt ("isBonus",1);
		// Read after the update above, so it already includes a new high score.
		highScore = PlayerPrefs.GetInt ("HighScore", 0);
		buttonHeight = Screen.height / 12;
		buttonWidth = (int)(buttonHeight * 3.54f);
		GameObject.Find ("Admob").SendMessage ("ShowInterstitial");
	}
	
	void OnGUI() {
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background);		
		// The group is two button widths wide and centred on screen; buttons placed at buttonWidth
		// / 2 sit centred inside it.
		GUI.BeginGroup (new Rect (Screen.width / 2 - buttonWidth, Screen.height / 5.5f, buttonWidth * 2, Screen.height - (Screen.height / 5.5f)));
		if (clear) {
			GUI.Label (new Rect (0, 0, buttonWidth * 2, 40), "Stage " + (level - 1) + " Clear", textStyle);
			GUI.Label (new Rect (0, 40, buttonWidth * 2, 40), "Your Score " + score, textStyle);		
			GUI.Label (new Rect (0, 80, buttonWidth * 2, 40), "High Score : " + PlayerPrefs.GetInt ("HighScore", 0), textStyle);
			if (level > 0 && level % bonusLevelInterval == 0)
				GUI.Label (new Rect (0, 120, buttonWidth * 2, 40), "Bonus Stage", textStyle);
			else
				GUI.Label (new Rect (0, 120, buttonWidth * 2, 40), "Next Target : " + target, textStyle);
			if (GUI.Button (new Rect (buttonWidth / 2, 170, buttonWidth, buttonHeight), "", nextStyle)) {
				// Level is written only here; the quit branch instead writes back the Level value
				// read from PlayerPrefs.
				PlayerPrefs.SetInt ("Level", level);
				PlayerPrefs.SetInt ("Target",target);
				Application.LoadLevel ("main");
			}
			if (GUI.Button (new Rect (buttonWidth / 2, buttonHeight + 190, buttonWidth, buttonHeight), "", restartStyle)) {
				float savedVolume = PlayerPrefs.GetFloat ("volume");
				string isMute = PlayerPrefs.GetString ("isMute");
				// Volume and mute settings are read first so they survive the wipe.
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetString ("isMute", isMute);
				PlayerPrefs.SetFloat ("volume", savedVolume);
				Application.LoadLevel ("Startup");
				PlayerPrefs.SetInt ("HighScore", highScore);
			}
			if (GUI.Button (new Rect (buttonWidth / 2, 2 * buttonHeight + 210, buttonWidth, buttonHeight), "", quitStyle)) {
				int savedLevel = PlayerPrefs.GetInt ("Level", 1);
				float volume = PlayerPrefs.GetFloat ("volume");
				string isMute = PlayerPrefs.GetString ("isMute");
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("Level", savedLevel);
				PlayerPrefs.SetInt ("LevelEndScore", score);
				PlayerPrefs.SetInt ("HighScore", highScore);
				PlayerPrefs.SetInt ("Target",target);
				PlayerPrefs.SetString ("isMute", isMute);
				PlayerPrefs.SetFloat ("volume", volume);
				Application.LoadLevel (0);
			}
		} else {
			GUI.Label (new Rect (0, 0, buttonWidth * 2, 40), "Stage Failed", textStyle);
			GUI.Label (new Rect (0, 40, buttonWidth * 2, 40), "Score " + score, textStyle);	
			if (GUI.Button (new Rect (buttonWidth / 2, 100, buttonWidth, buttonHeight), "", retryStyle)) {
				// Rewinds Score to the end score of the last cleared stage and leaves Level
				// unchanged, so the same stage is replayed.
				PlayerPrefs.SetInt ("Score", lastLevelScore);
				Application.LoadLevel ("Main");
			}
			if (GUI.Button (new Rect (buttonWidth / 2, buttonHeight + 110, buttonWidth, buttonHeight), "", restartStyle)) {
				float savedVolume = PlayerPrefs.GetFloat ("volume");
				string isMute = PlayerPrefs.GetString ("isMute");
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetString ("isMute", isMute);
				PlayerPrefs.SetFloat ("volume", savedVolume);
				PlayerPrefs.SetInt ("HighScore", highScore);			
				Application.LoadLevel ("Startup");
			}
			if (GUI.Button (new Rect (buttonWidth / 2, 2 * buttonHeight + 120, buttonWidth, buttonHeight), "", quitStyle)) {
				int savedLevel = PlayerPrefs.GetInt ("Level", 1);
				// On failure LevelEndScore keeps its earlier stored value, whereas the clear
				// branch's quit stores the current score.
				int endscore = PlayerPrefs.GetInt ("LevelEndScore", 0);
				float volume = PlayerPrefs.GetFloat ("volume");
				string isMute = PlayerPrefs.GetString ("isMute");
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetString ("isMute", isMute);
				PlayerPrefs.SetFloat ("volume", volume);
				PlayerPrefs.SetInt ("Level", savedLevel);
				PlayerPrefs.SetInt ("LevelEndScore", endscore);
				PlayerPrefs.SetInt ("HighScore", highScore);
				PlayerPrefs.SetInt ("Target",target);
				Application.LoadLevel (0);
			}			
		}
		GUI.EndGroup ();
	}
}
