/*
 * Checks play in the Main scene: throwing the ball, breaks and grazes, the rising score increment,
 * new rows, bonus stages, time-up, pausing, shields, bombs, the wallpaper and the drifting
 * effects. Throws are swipes from the ball at x 400, 48 pixels per unit of x at the bottles.
 */
using UnityEngine;
using Xunit;

public class MainTests : Game
{
	public MainTests()
	{
		// Each case begins on level 1, with the clock not yet started.
		Play("click 300 150\nwait 0.1");
	}

	[Fact]
	public void SwipeFromTheBallThrowsItAndStartsTheClock()
	{
		// A swipe that starts away from the ball leaves the ball at the spawn point.
		Play("swipe 600 379 650 379\nwait 0.5");
		Assert.Contains("Player(Clone) (0, -1, 3)", Line(Show(), "Player(Clone)"));
		// 36 pixels is x 0.75; half a second on, the ball is at z 6 on its way and a new one waits
		// at the spawn point.
		Play("swipe 400 379 436 379\nwait 0.5");
		string screen = Show();
		Assert.Contains("Player(Clone) (0.38, -1, 6)", screen);
		Assert.Contains("Player(Clone) (0, -1, 3)", screen);
		Play("wait 5");
		Assert.Contains("label Time : 53", Show());
	}

	[Fact]
	public void BallAtABottleBreaksItAndAGrazingOneWobblesIt()
	{
		// x 0.75 hits Bottle3 head-on, and the first break scores 1.
		Assert.Contains("sound break", Play(Throw(0.75f)));
		string screen = Show();
		Assert.Contains("texture broken", Line(screen, "Bottle3"));
		Assert.Contains("BreakAnimation(Clone) (0.75, 0, 9)", screen);
		Assert.Contains("text 1", Line(screen, "ScorePopup(Clone)"));
		Assert.Contains("text yes", Line(screen, "YesPopup(Clone)"));
		Assert.Contains("label Score : 1", screen);
		// x 0 lies between Bottle2 and Bottle3, so it only grazes Bottle2 and the score stays at
		// 1.
		Assert.Contains("sound hit\nanimation LeftAnimate on Bottle2", Play(Throw(0)));
		Assert.Contains("label Score : 1", Show());
	}

	[Fact]
	public void BreakingThrowsRaiseTheIncrementAndAMissResetsIt()
	{
		// Four breaks in a row score 1+2+3+4 = 10, and the fourth brings the bravo popup.
		Play(Throw(-3.75f) + "\n" + Throw(-2.25f) + "\n" + Throw(-0.75f) + "\n" + Throw(0.75f));
		string screen = Show();
		Assert.Contains("label Score : 10", screen);
		Assert.Contains("BravoPopup(Clone)", screen);
		// x 3 falls between the last two bottles, a miss, so the next break scores 1 again: 10 + 1
		// = 11.
		Play(Throw(3) + "\nwait 1.5\n" + Throw(2.25f));
		Assert.Contains("text 1", Line(Show(), "ScorePopup(Clone)"));
		Assert.Contains("label Score : 11", Show());
	}

	[Fact]
	public void ANewRowFollowsTheSixthBreak()
	{
		// A full row scores 1+…+6 = 21 and is then replaced by six whole bottles.
		Play(Row + "\nwait 0.5");
		Assert.DoesNotContain("texture broken", Show());
		Assert.Contains("label Score : 21", Show());
	}

	[Fact]
	public void BonusStageBringsEachBottleBack()
	{
		// Level 4 is a bonus stage with 30 seconds, and a broken bottle comes back within half a
		// second.
		Continue(4, 10);
		Assert.Contains("label Time : 30\n  label Bonus Stage", Show());
		Play("swipe 400 379 436 379\nwait 1");
		Assert.Contains("texture broken", Line(Show(), "Bottle3"));
		Play("wait 0.5");
		Assert.DoesNotContain("texture broken", Line(Show(), "Bottle3"));
	}

	[Fact]
	public void TimeUpShowsTheTextAndThenTheResult()
	{
		// The time-up text moves away from its start point and is visible before the Levels scene
		// opens, 3 seconds after the clock reaches 0.
		Play("swipe 600 379 650 379\nwait 60");
		Assert.Contains("label Time : 0", Show());
		Assert.Contains("sound timeup", Play("wait 1.5"));
		string timeUp = Line(Show(), "TimeUp(Clone)");
		Assert.DoesNotContain("(0, 0, 6)", timeUp);
		Assert.DoesNotContain("alpha 0 ", timeUp);
		Play("wait 1.5");
		Assert.Contains("scene Levels", Show());
	}

	[Fact]
	public void PauseStopsTheClockUntilResume()
	{
		// Escape at 2.5 seconds holds the clock at 57; the click at (400, 226) falls inside the
		// resume button.
		Play("swipe 600 379 650 379\nwait 2.5\nkey escape\nwait 10");
		string screen = Show();
		Assert.Contains("label Time : 57", screen);
		Assert.Contains("button 321,200 159x53 resume", screen);
		Play("click 400 226\nwait 1");
		Assert.Contains("label Time : 56", Show());
		// A 10-second application pause does not count against the clock, with or without the
		// escape menu open.
		Play("pause 10\nwait 10");
		Assert.Contains("label Time : 56", Show());
		Play("click 400 226\nwait 0.1");
		Assert.Contains("label Time : 56", Show());
		Play("key escape\nwait 5\npause 10\nkey escape\nclick 400 226\nwait 0.1");
		Assert.Contains("label Time : 56", Show());
	}

	[Fact]
	public void PauseQuitKeepsProgressAndSound()
	{
		PlayerPrefs.SetInt("HighScore", 99);
		// Quitting from the escape menu keeps HighScore, Target and volume but drops TimeLimit.
		Play("key escape\nclick 400 320\nwait 0.1");
		Assert.Contains("scene Startup", Show());
		Assert.Equal(99, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(50, PlayerPrefs.GetInt("Target"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("volume"));
		Assert.False(PlayerPrefs.HasKey("TimeLimit"));
	}

	[Fact]
	public void ShieldSendsTheBallBack()
	{
		// Level 2 brings a shield; a ball thrown at it is reflected, nothing breaks, and the
		// shield is gone within 8 seconds.
		Continue(2, 10);
		float x = WaitFor("Shield(Clone)");
		Assert.Contains("sound reflect", Play(Throw(x)));
		Assert.DoesNotContain("texture broken", Show());
		Assert.DoesNotContain("Shield(Clone)", Play("wait 8\nshow"));
	}

	[Fact]
	public void FifthBreakOfARowRemovesTheShield()
	{
		Continue(2, 10);
		float shield = WaitFor("Shield(Clone)");
		// Throws at the five bottle positions other than the shield's, with no waits between them.
		for (float x = -3.75f; x < 4; x += 1.5f) {
			if (x != shield) {
				Play(Swipe(x));
			}
		}
		Play("wait 1.2");
		Assert.DoesNotContain("Shield(Clone)", Show());
	}

	[Fact]
	public void BallThatMeetsABombExplodesAndOpensTheBombScreen()
	{
		Continue(3, 10);
		float x = WaitFor("Bomb(Clone)");
		Assert.Contains("sound explosion", Play(Swipe(x) + "\nwait 1"));
		string screen = Show();
		Assert.Contains("Explosion(Clone)", screen);
		// The ball that met the bomb no longer appears at the bomb's x.
		Assert.DoesNotContain("Player(Clone) (" + x, screen);
		Play("wait 1");
		Assert.Contains("scene BombHit", Show());
	}

	[Fact]
	public void WallpaperChangesOnceAStageIsCleared()
	{
		Assert.Contains("texture wallpaper0", Line(Show(), "Wallpaper"));
		Continue(4, 10);
		// Clearing the bonus level and pressing Next switches the wallpaper.
		Play("swipe 600 379 650 379\nwait 34\nclick 399 277\nwait 0.1");
		Assert.Contains("texture wallpaper1", Line(Show(), "Wallpaper"));
	}

	[Fact]
	public void PopupsFloatUpAndFadeAndCloudsScroll()
	{
		// The score popup rises from the bottle and fades, then disappears within 1.5 seconds,
		// while the cloud keeps moving.
		Play(Throw(0.75f));
		string popup = Line(Show(), "ScorePopup(Clone)");
		Assert.DoesNotContain("(0.75, 0, 9)", popup);
		Assert.DoesNotContain("alpha 1 ", popup);
		string cloud = Line(Show(), "Cloud");
		Play("wait 1.5");
		Assert.DoesNotContain("ScorePopup(Clone)", Show());
		Assert.NotEqual(cloud, Line(Show(), "Cloud"));
	}
}
