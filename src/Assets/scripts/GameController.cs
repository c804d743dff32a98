/*
 * Runs one round of the game: the player drags from a spawned Player object to fling it, and
 * bottles shown on BottlePlane objects switch to broken textures when GotHit is called. When every
 * slot has been hit, all the bottles are refilled. A real-time countdown starts on the first
 * release, is pushed back by the length of any pause, and ends the round through timeUP. Round
 * options (shield, bomb, bonus) arrive as one-shot PlayerPrefs flags that Start reads and then
 * clears. Score and the hit streak are kept in PlayerPrefs so other scenes can read them.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Intact bottle textures. BottlePattern entries index this array, and the same index also
	/// picks from BrokenBottels and BrokenBottelsAnimation, so those two need at least as many
	/// entries.
	/// </summary>
	public Texture2D[] Bottels;
	public Texture2D[] BrokenBottels;
	public Material[] BrokenBottelsAnimation;
	public GameObject BrokeAnimation;
	public GameObject Player;
	/// <summary>
	/// Texture index chosen for each bottle slot, with one entry for each of the maxBottle slots in
	/// BottlePlane.
	/// </summary>
	private int[] BottlePattern;

	public bool[] BootleHits;

	public int maxBottle;
	public GameObject[] BottlePlane;
	public Transform SpwanPoint;
	public bool ForceAdded;
	/// <summary>
	/// Hits since the last refill. Update refills every bottle when this reaches maxBottle and
	/// removes any shield when it reaches 5.
	/// </summary>
	private int HitCount;

	private Vector3 touchStart;
	private Vector3 touchEnd;
	private bool touched;
	private RaycastHit hit;
	private GameObject CurrentPlayer;

	public int IncrementScore;

	public GameObject shield;
	public GameObject stars;
	private float shieldInterval;
	private float lastShieldTime;

	private float BombInterval;
	private float lastBombTime;
	public GameObject bombObj;

	public GUIStyle scoreTxt;
	public GUIStyle timeTxt;
	public GUIStyle targetTxt;
	public GUIStyle levelTxt;

	public GUIStyle resumeStyle;

	public int level;
	public int timelimit;
	/// <summary>
	/// Real-time moment the countdown ends. It is set on the first release and moved later by each
	/// pause.
	/// </summary>
	public float endTime;
	public bool gameStart;
	private int timeLeft;
	public bool ispause;
	public float pauseTime;

	private bool istimeup;
	private bool isShield;

	private bool isBomb;
	private bool isBonus;
	public Transform timeupPos;
	public GameObject TimeupObj;
	public AudioClip timeAudio;
	public Texture[] wallpapers;
	public GameObject wallObject;

	private int buttonHeight;
	private int buttonWidth;

	public GUIStyle quitStyle;

	public AudioClip starSound;
	public string scoreLabel;

	public string timeLabel;

	public string targetLabel;
	public string levelLabel;

	public void Start()
	{
		// The saved wallpaper index picks from wallpapers; on first run, index 0 is stored and
		// shown.
		if (PlayerPrefs.HasKey("wall")) {
			wallObject.renderer.material.mainTexture = wallpapers[PlayerPrefs.GetInt("wall")];
		} else {
			PlayerPrefs.SetInt("wall", 0);
			wallObject.renderer.material.mainTexture = wallpapers[0];
		}

		IncrementScore = 1;
		BottlePattern = new int[maxBottle];
		BootleHits = new bool[maxBottle];

		// Random.Range with ints excludes the upper bound, so each slot gets an index from 0 to
		// Bottels.Length - 1.
		for (int i = 0; i < maxBottle; i++) {
			BottlePattern[i] = Random.Range(0, Bottels.Length);
			BootleHits[i] = false;

			BottlePlane[i].renderer.material.mainTexture = Bottels[BottlePattern[i]];

			BottlePlane[i].GetComponent<BottleColider>().isBroken = false;
		}

		Instantiate(Player, SpwanPoint.position, Quaternion.identity);

		// The streak multiplier stored in PlayerPrefs restarts at 1 each round, matching
		// IncrementScore.
		PlayerPrefs.SetInt("IncrementScore", 1);

		targetLabel = "Target : " + PlayerPrefs.GetInt("Target", 0).ToString();

		if (PlayerPrefs.GetInt("isShield", 0) == 0) {
			isShield = false;
		} else {
			isShield = true;

			// Integer arithmetic: Random.Range(5, 10) gives 5 to 9 and the division truncates, so
			// level 3 with a roll of 8 gives (60 - 11) / 2 = 24 seconds before the first shield.
			shieldInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10))) / 2;
			print("Shield : " + shieldInterval);

			lastShieldTime = Time.time;
			// The flag is cleared after it is read, so it applies only to this scene load; the
			// menu must set it again for the next round.
			PlayerPrefs.SetInt("isShield", 0);
		}

		if (PlayerPrefs.GetInt("isBomb", 0) == 0) {
			isBomb = false;
		} else {
			isBomb = true;

			// Level 3 with a roll of 5 (the range is 3 to 7) gives 60 - 8 = 52 seconds before the
			// first bomb.
			BombInterval = 60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(3, 8));
			lastBombTime = Time.time;
			PlayerPrefs.SetInt("isBomb", 0);
		}

		if (PlayerPrefs.GetInt("isBonus", 0) == 0) {
			isBonus = false;
			timelimit = 60;
			timeLeft = timelimit;
		} else {
			// A bonus round lasts 30 seconds, replaces the target text and turns off bombs and
			// shields even if their flags were set.
			targetLabel = "Bonus Stage";
			timelimit = 30;
			timeLeft = timelimit;
			isBonus = true;
			isBomb = false;
			isShield = false;

			PlayerPrefs.SetInt("isBonus", 0);
		}

		// The pause-menu quit button is a twelfth of the screen height tall and 3.54 times that
		// wide; a 720 px screen gives 60 by 212.
		buttonHeight = Screen.height / 12;
		buttonWidth = (int)(buttonHeight * 3.54f);

		levelLabel = "Level : " + PlayerPrefs.GetInt("Level", 1).ToString();

		// Pausing sets timeScale to 0, and Unity keeps that value across scene loads, so it is
		// restored here.
		Time.timeScale = 1;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void saveGameState()
	{
		PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0));
	}

	public IEnumerator BombHit()
	{
		// Setting istimeup stops throws and power-up spawns; the BombHit scene then loads one
		// second later.
		istimeup = true;
		yield return new WaitForSeconds(1);
		Application.LoadLevel("BombHit");
	}

	public void OnApplicationPause(bool pauseStatus)
	{
		// Going to the background pauses the game, but returning does not resume it; the resume
		// button does that.
		if (pauseStatus)
			pauseGame();
	}

	public IEnumerator timeUP()
	{
		audio.PlayOneShot(timeAudio);
		istimeup = true;
		saveGameState();

		Instantiate(TimeupObj, timeupPos.position, Quaternion.identity);
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("Levels");
	}

	public void pauseGame()
	{
		// A second call would overwrite the stored pause time, and the countdown correction would
		// lose the earlier part of the pause.
		if (ispause)
			return;

		PlayerPrefs.SetFloat("pausetime", Time.realtimeSinceStartup);
		pauseTime = Time.realtimeSinceStartup;

		Time.timeScale = 0;

		ispause = true;
	}

	public void resumeGame()
	{
		// Shifts the deadline by the real time spent paused; a 12 s pause moves endTime 12 s
		// later, so timeLeft carries on from where it stopped.
		endTime += Time.realtimeSinceStartup - PlayerPrefs.GetFloat("pausetime");
		ispause = false;

		Time.timeScale = 1;
	}

	public void OnGUI()
	{
		scoreLabel = "Score : " + PlayerPrefs.GetInt("Score", 0).ToString();

		// Before the first release and while paused, timeLeft keeps its last value. The cast
		// truncates toward zero, so timeLeft first drops below zero only once endTime is at least
		// a second past.
		if (gameStart && !ispause) {
			timeLeft = (int)(endTime - Time.realtimeSinceStartup);
		}

		if (timeLeft < 0 && !istimeup) {
			// istimeup is set before timeUP starts so that later OnGUI calls do not start it
			// again.
			istimeup = true;
			StartCoroutine(timeUP());
		} else {
			timeLabel = (timeLeft <= 0) ? "Time : 0" : "Time : " + timeLeft;
		}

		GUI.Label(new Rect(10, Screen.height - 80, 200, 40), timeLabel, timeTxt);
		GUI.Label(new Rect(Screen.width / 2 - 100, 100, 200, 40), targetLabel, targetTxt);
		GUI.Label(new Rect(Screen.width - 200, Screen.height - 80, 200, 40), scoreLabel, scoreTxt);
		GUI.Label(new Rect(Screen.width - 200, Screen.height - 40, 200, 40), levelLabel, levelTxt);

		if (ispause) {
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 9 * 3 / 2, Screen.height / 2 - 40, Screen.height / 9 * 3, Screen.height / 9), "", resumeStyle)) {
				resumeGame();
			}

			// Quitting keeps only the level, scores, target and sound settings, wipes every other
			// key (including Score and the round flags), then loads scene 0.
			if (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height / 2 + buttonHeight + 20, buttonWidth, buttonHeight), "", quitStyle)) {

				int savedLevel = PlayerPrefs.GetInt("Level", 1);
				int savedLevelEndScore = PlayerPrefs.GetInt("LevelEndScore", 0);
				int savedHighScore = PlayerPrefs.GetInt("HighScore", 0);
				int savedTarget = PlayerPrefs.GetInt("Target", 0);
				float vol = PlayerPrefs.GetFloat("volume");
				string mute = PlayerPrefs.GetString("isMute");

				PlayerPrefs.DeleteAll();

				PlayerPrefs.SetInt("Level", savedLevel);

				PlayerPrefs.SetInt("LevelEndScore", savedLevelEndScore);

				PlayerPrefs.SetInt("HighScore", savedHighScore);

				PlayerPrefs.SetInt("Target", savedTarget);

				PlayerPrefs.SetString("isMute", mute);
				PlayerPrefs.SetFloat("volume", vol);

				Application.LoadLevel(0);
			}
		}
	}

	public void CreateShield()
	{
		// Random.Range(0, maxBottle) never returns maxBottle, so the index stays inside
		// BottlePlane.
		int randomBottle = Random.Range(0, maxBottle);
		Vector3 vec = BottlePlane[randomBottle].transform.position;

		Instantiate(shield, vec, Quaternion.Euler(0, 180, 180));
	}

	public void CreateBomb()
	{
		int randomBottle = Random.Range(0, maxBottle);
		Vector3 vec = BottlePlane[randomBottle].transform.position;
		// The bomb sits one unit lower and half a unit back along z from a random bottle slot.
		vec.y = vec.y - 1;
		vec.z = vec.z - 0.5f;

		Instantiate(bombObj, vec, Quaternion.Euler(90, 180, 0));
	}

	public IEnumerator GotHit(int pos)
	{
		BootleHits[pos] = true;
		BottlePlane[pos].renderer.material.mainTexture = BrokenBottels[BottlePattern[pos]];

		// The matching animation material is set on BrokeAnimation before Instantiate, so the new
		// copy carries this bottle's breaking animation.
		BrokeAnimation.renderer.material = BrokenBottelsAnimation[BottlePattern[pos]];

		HitCount += 1;

		Instantiate(BrokeAnimation, BottlePlane[pos].transform.position, Quaternion.identity);

		// Only in bonus rounds does a slot refill itself, after half a second. Otherwise it stays
		// broken until Update's full refill, which is switched off in bonus rounds.
		if (isBonus) {
			yield return new WaitForSeconds(.5f);

			BottlePattern[pos] = Random.Range(0, Bottels.Length);

			BootleHits[pos] = false;

			BottlePlane[pos].renderer.material.mainTexture = Bottels[BottlePattern[pos]];
			BottlePlane[pos].GetComponent<BottleColider>().isBroken = false;
		}
	}

	public void ContinueHit()
	{
		// Each consecutive hit raises the multiplier by one, and MissHit sets it back to 1. Both
		// methods mirror the value into PlayerPrefs.
		IncrementScore += 1;
		PlayerPrefs.SetInt("IncrementScore", IncrementScore);
	}

	public void MissHit()
	{
		IncrementScore = 1;
		PlayerPrefs.SetInt("IncrementScore", IncrementScore);
	}

	public void Update()
	{
		// Escape calls pauseGame on every frame it is held, and pauseGame ignores the repeats.
		if (Input.GetKey(KeyCode.Escape)) {
			pauseGame();
		}

		if (Input.GetButtonDown("Fire1")) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {

				// Only a drag that starts on a spawned player copy arms the throw, since Unity
				// names instantiated copies with a (Clone) suffix. touchStart is recorded either
				// way.
				if (hit.collider.gameObject.name == "Player(Clone)") {
					CurrentPlayer = hit.collider.gameObject;
					touched = true;
				}
			}

			touchStart = Input.mousePosition;
		}

		// Releases are ignored after time-up or a bomb hit, because both set istimeup.
		if (Input.GetButtonUp("Fire1") && !istimeup)
		{
			touchEnd = Input.mousePosition;

			DoInput();
		}

		if (HitCount == maxBottle && !isBonus) {
			// HitCount is reset first so the check does not start AllNewBottle again on the next
			// frame while it is still running.
			HitCount = 0;
			StartCoroutine(AllNewBottle());
		}

		if (HitCount == 5 && !isBonus) {
			GameObject oldShield = GameObject.Find("Shield(Clone)");
			if (oldShield != null) {
				Destroy(oldShield);
			}
		}
		if (isShield && Time.time - lastShieldTime > shieldInterval && !istimeup) {
			// After the first spawn, the interval becomes 15 to 29 whole seconds.
			shieldInterval = Random.Range(15, 30);
			lastShieldTime = Time.time;
			CreateShield();
		}

		if (isBomb && Time.time - lastBombTime > BombInterval && !istimeup) {
			BombInterval = Random.Range(15, 30);
			lastBombTime = Time.time;
			CreateBomb();
		}
	}

	/// <summary>
	/// Hit flags reset at once, but textures and collider state come back one slot every 0.1 s, so
	/// with 6 slots the refill takes about 0.6 s.
	/// </summary>
	public IEnumerator AllNewBottle()
	{
		for (int i = 0; i < maxBottle; i++) {
			BottlePattern[i] = Random.Range(0, Bottels.Length);
			BootleHits[i] = false;

			yield return new WaitForSeconds(0.1f);
			BottlePlane[i].renderer.material.mainTexture = Bottels[BottlePattern[i]];
			BottlePlane[i].GetComponent<BottleColider>().isBroken = false;
		}
	}

	public void DoInput()
	{
		if (touched) {

			touched = false;
			Vector3 start;
			Vector3 end;

			Vector3 directionOfTouch;

			// z sets the depth from the camera that ScreenToWorldPoint maps each screen point to.
			touchStart.z = Camera.main.nearClipPlane - 0.2f;
			touchEnd.z = Camera.main.nearClipPlane - 0.01f;

			start = Camera.main.ScreenToWorldPoint(touchStart);
			end = Camera.main.ScreenToWorldPoint(touchEnd);

			// Only the sideways part of the swipe is kept. Forward is fixed at 0.2, so after
			// scaling by 30 every throw gets a forward impulse of 6, plus a sideways one
			// proportional to the swipe.
			directionOfTouch = end - start;
			directionOfTouch.y = 0;
			directionOfTouch.z = 0.2f;

			CurrentPlayer.rigidbody.AddForce(directionOfTouch * 30, ForceMode.Impulse);
			CurrentPlayer.rigidbody.AddTorque(10000, 0, 0);
			// The replacement player is spawned in LateUpdate, after this frame's updates have
			// run.
			CreatePlayer();
		}

		// The first release starts the countdown, whether or not a player was touched.
		if (!gameStart) {
			gameStart = true;
			endTime = Time.realtimeSinceStartup + timelimit;
		}
	}

	public void CreatePlayer()
	{
		ForceAdded = true;
	}

	public void LateUpdate()
	{
		if (ForceAdded) {
			ForceAdded = false;
			Instantiate(Player, SpwanPoint.position, Quaternion.identity);
		}
	}
}
