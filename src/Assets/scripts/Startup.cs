/*
 * Main menu: draws an animated background and offers continue or new game, depending on whether a
 * level-end score was saved. Before loading the game scene, it writes the PlayerPrefs keys that
 * scene's Start reads. Escape toggles a quit window whose buttons open a store page, save the
 * progress keys while wiping the rest, or send messages to a scene object.
 */
using UnityEngine;

public class Startup : MonoBehaviour
{
	public GUIStyle startgameStyle;
	public GUIStyle startgame1Style;

	public GUIStyle quitStyle;

	public GUIStyle emptyStyle;

	public GUIStyle continueStyle;

	public Texture2D[] background;

	public float framesPerSecond = 10f;
	private Texture2D bg;
	public Texture checkin;

	private int level;
	private int target;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;

	private int levelEndScore;

	private int highScore;

	private int incFactor = 15;
	public float x = 10;
	public float y = 10;

	private int buttonHeight;
	private int buttonWidth;

	/// <summary>
	/// Placed from the screen size when the component is created, centred for a 400 by 200 window.
	/// </summary>
	private Rect windowRect = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 200);

	public bool exitGame;

	public GUIStyle exitStyle;
	public GUIStyle exitStyle2;
	public GUIStyle moreStyle2;
	public GUIStyle rateStyle2;
	public int guiDepth = 1;

	public void Start()
	{
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		guiDepth = 1;

		highScore = PlayerPrefs.GetInt("HighScore", 0);
		level = PlayerPrefs.GetInt("Level", 1);
		levelEndScore = PlayerPrefs.GetInt("LevelEndScore", 0);

		target = PlayerPrefs.GetInt("Target", 0);
	}

	public void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
			print("Quit");
			toggleExitGame();

			GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
		}

		// The frame cycles with time: at 10 frames per second and 2.35 s, a four-frame array gives
		// index 23 % 4 = 3.
		int index = (int)(Time.time * framesPerSecond);

		index = index % background.Length;
		bg = background[index];
	}

	public void OnGUI()
	{
		GUI.depth = guiDepth;
		buttonHeight = Screen.height / 9;
		buttonWidth = (int)(buttonHeight * 3.54f);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);

		// A positive saved level-end score means a level was finished, so continue and new game
		// are offered; otherwise only new game is shown.
		if (levelEndScore > 0) {
			if (GUI.Button(new Rect(Screen.width / 3.6f, Screen.height / 2.38f, buttonWidth, buttonHeight), "", emptyStyle)) {

				// Shield and bomb are turned on from their configured levels onward.
				if (level >= shieldLevel) {
					PlayerPrefs.SetInt("isShield", 1);
				}

				if (level >= bombLevel) {
					PlayerPrefs.SetInt("isBomb", 1);
				}

				// Every bonusLevelInterval-th level is a bonus round; an interval of 5 makes
				// levels 5, 10 and 15 bonus rounds.
				if (level > 0 && level % bonusLevelInterval == 0) {
					PlayerPrefs.SetInt("isBonus", 1);
				}

				// The target grows quadratically: level 2 gives 2 * (40 + 2 * 15) = 140, and level
				// 3 gives 3 * 85 = 255.
				int newTarget = level * (40 + level * incFactor);
				PlayerPrefs.SetInt("Target", newTarget);
				// The next round starts from the score saved at the end of the last level.
				PlayerPrefs.SetInt("Score", levelEndScore);
				Application.LoadLevel("Main");
				GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
			}

			// New game resets progress to level 1 with a target of 50 and clears all the round
			// flags.
			if (GUI.Button(new Rect(Screen.width / 3.6f, Screen.height / 1.86f, buttonWidth, buttonHeight), "", emptyStyle)) {
				PlayerPrefs.SetInt("Score", 0);
				PlayerPrefs.SetInt("Level", 1);

				PlayerPrefs.SetInt("LevelEndScore", 0);

				PlayerPrefs.SetInt("Target", 50);

				PlayerPrefs.SetInt("TimeLimit", 60);

				PlayerPrefs.SetInt("isBomb", 0);
				PlayerPrefs.SetInt("isShield", 0);
				PlayerPrefs.SetInt("isBonus", 0);

				Application.LoadLevel("Main");
				GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
			}

		} else {

			if (GUI.Button(new Rect(Screen.width / 3.6f, Screen.height / 3.9f, buttonWidth, buttonHeight), "", emptyStyle)) {
				PlayerPrefs.SetInt("Score", 0);
				PlayerPrefs.SetInt("Level", 1);

				PlayerPrefs.SetInt("LevelEndScore", 0);

				PlayerPrefs.SetInt("Target", 50);

				PlayerPrefs.SetInt("TimeLimit", 60);

				PlayerPrefs.SetInt("isBomb", 0);
				PlayerPrefs.SetInt("isShield", 0);
				PlayerPrefs.SetInt("isBonus", 0);

				Application.LoadLevel("Main");
				GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
			}
		}

		if (GUI.Button(new Rect(Screen.width / 3.6f, Screen.height / 1.7f, buttonWidth, buttonHeight), "", emptyStyle)) {
			GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
		}

		if (exitGame)
			windowRect = GUI.Window(0, windowRect, quitWindow, "Quit Game.?");
	}

	public void toggleExitGame()
	{
		// Flips exitGame; both Escape and the window's close button use it.
		if (!exitGame)
			exitGame = true;
		else
			exitGame = false;
	}

	public void quitWindow(int windowID)
	{
		if (GUI.Button(new Rect(windowRect.width - 45, 5, 40, 40), "", exitStyle)) {
			toggleExitGame();
			GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
		}

		if (GUI.Button(new Rect(windowRect.width / 2 - 100, 40, 200, 60), "", rateStyle2)) {

			Application.OpenURL("market://details?id=com.eldenia.ShootEm");

			GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
		}

		// Exit keeps the level, scores and target loaded in Start, plus the sound settings, wipes
		// all other keys, then messages a scene object to handle the exit.
		if (GUI.Button(new Rect(windowRect.width / 2 - 200, windowRect.height - 90, 200, 60), "", exitStyle2)) {

			float vol = PlayerPrefs.GetFloat("volume");
			string mute = PlayerPrefs.GetString("isMute");

			PlayerPrefs.DeleteAll();

			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetInt("LevelEndScore", levelEndScore);
			PlayerPrefs.SetInt("HighScore", highScore);
			PlayerPrefs.SetInt("Target", target);
			PlayerPrefs.SetString("isMute", mute);
			PlayerPrefs.SetFloat("volume", vol);

			GameObject.Find("ZenmenoUnity").SendMessage("ShowExitAds");
		}

		if (GUI.Button(new Rect(windowRect.width / 2, windowRect.height - 90, 200, 60), "", moreStyle2)) {
			GameObject.Find("ZenmenoUnity").SendMessage("ShowAds");

			GameObject.Find("AudioPlayer").GetComponent<audioPlayer>().playSound("button");
		}
	}
}
