/*
 * Checks the Levels screen that follows time-up (cleared, failed and bonus stages, with Next,
 * Retry, Restart and Quit) and the BombHit screen that follows a bomb. Each case reaches its
 * screen through Game's helpers, then checks printed labels and saved PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class EndTests : Game
{
	// Stage 1 played to a score of 78, above its target of 50, then its result.
	string ClearStageOne()
	{
		// Twelve breaks score 1+2+…+12 = 78; the clock starts at the first swipe, so 18 seconds of
		// throws plus 45 pass the 60-second limit and the 3 seconds of time-up display.
		return Play("click 300 150\nwait 0.1\n" + Row + "\n" + Row + "\nwait 45");
	}

	string BombScreen()
	{
		// The bomb only comes from level 3 on; the explosion takes about a second and the BombHit
		// scene follows by 2.
		Continue(3, 20);
		float x = WaitFor("Bomb(Clone)");
		return Play(Swipe(x) + "\nwait 2");
	}

	[Fact]
	public void ClearedStageShowsScoresAndTheNextTarget()
	{
		Assert.Contains("ad: interstitial", ClearStageOne());
		Assert.Contains("label Stage 1 Clear\n  label Your Score 78\n  label High Score : 78\n  label Next Target : 140", Show());
	}

	[Fact]
	public void FailedStageRetriesFromTheLastClearedScore()
	{
		// Level 2 is entered at 40, and one break makes it 41; after the swipe, 1.5 + 62 seconds
		// outlasts the clock and the time-up display.
		Continue(2, 40);
		Play(Throw(0.75f) + "\nwait 62");
		Assert.Contains("label Stage Failed\n  label Score 41", Show());
		Play("click 399 207\nwait 0.1");
		// Retry goes back to 40, the score the level was entered with, not to 41.
		Assert.Contains("label Score : 40\n  label Level : 2", Show());
	}

	[Fact]
	public void EveryFourthLevelIsABonusThatClears()
	{
		Continue(3, 300);
		// A swipe from x 600 misses the ball yet starts the clock; 300 already meets level 3's
		// target of 255.
		Play("swipe 600 379 650 379\nwait 63");
		Assert.Contains("label Stage 3 Clear\n  label Your Score 300\n  label High Score : 300\n  label Bonus Stage", Show());
		Continue(4, 10);
		// The bonus level 4 runs 30 seconds, so 33 is enough, and it clears at 10.
		Play("swipe 600 379 650 379\nwait 33");
		Assert.Contains("label Stage 4 Clear", Show());
	}

	[Fact]
	public void NextOpensTheNextLevel()
	{
		ClearStageOne();
		Play("click 399 277\nwait 0.1");
		Assert.Contains("label Target : 140\n  label Score : 78\n  label Level : 2", Show());
	}

	[Fact]
	public void RestartKeepsOnlyTheHighScoreAndSound()
	{
		ClearStageOne();
		Play("click 399 337\nwait 0.1");
		// Restart goes to a menu with only the start button, at y 123.
		Assert.Contains("button 222,123 187x53 empty", Show());
		Assert.Equal(78, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal("false", PlayerPrefs.GetString("isMute"));
		Assert.False(PlayerPrefs.HasKey("Level"));
	}

	[Fact]
	public void QuitKeepsProgressSoTheMenuOffersContinue()
	{
		ClearStageOne();
		Play("click 399 397\nwait 0.1");
		Assert.Contains("scene Startup", Show());
		Assert.Contains("button 222,201 187x53 empty", Show());
		Assert.Equal(78, PlayerPrefs.GetInt("LevelEndScore"));
		Assert.Equal(140, PlayerPrefs.GetInt("Target"));
	}

	[Fact]
	public void BombScreenRetriesTheStage()
	{
		Assert.Contains("ad: interstitial", BombScreen());
		Assert.Contains("label Booom !!!\n  label Score 20", Show());
		// Retry reloads level 3 and prints "Shield : ", as a continue does.
		Assert.Contains("Shield : ", Play("click 400 207\nwait 0.1"));
		Assert.Contains("label Score : 20\n  label Level : 3", Show());
	}

	[Fact]
	public void BombScreenNewGameKeepsOnlyTheHighScore()
	{
		PlayerPrefs.SetInt("HighScore", 99);
		BombScreen();
		Play("click 400 262\nwait 0.1");
		Assert.Contains("scene Startup", Show());
		Assert.Equal(99, PlayerPrefs.GetInt("HighScore"));
		Assert.False(PlayerPrefs.HasKey("Level"));
	}

	[Fact]
	public void BombScreenQuitKeepsProgressAndEnds()
	{
		BombScreen();
		// The quit button at y 317 prints "quit" and keeps Level and LevelEndScore for a later
		// continue.
		Assert.Contains("quit", Play("click 400 317"));
		Assert.True(Application.quit);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal(20, PlayerPrefs.GetInt("LevelEndScore"));
	}
}
