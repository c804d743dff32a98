/*
 * Checks the Startup menu: Start and Continue with the score, target and level they load, new game
 * beside Continue, the quit dialog and its buttons, the speaker toggle, and the animated
 * background.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void StartButtonOpensANewGame()
	{
		// A leftover isBonus flag must not make level 1 a 30-second bonus stage.
		PlayerPrefs.SetInt("isBonus", 1); // left by a stage result that the game was closed on
		Assert.Contains("sound button", Play("click 300 150\nwait 0.1"));
		string screen = Show();
		Assert.Contains("scene Main", screen);
		Assert.Contains("label Time : 60\n  label Target : 50\n  label Score : 0\n  label Level : 1", screen);
		Assert.Equal(60, PlayerPrefs.GetInt("TimeLimit"));
	}

	[Fact]
	public void ContinueOpensTheSavedLevel()
	{
		// Continuing at level 3 with 30 gives the target of 255.
		string played = Continue(3, 30);
		Assert.Contains("sound button", played);
		Assert.Contains("Shield : ", played);
		string screen = Show();
		Assert.Contains("label Target : 255\n  label Score : 30\n  label Level : 3", screen);
	}

	[Fact]
	public void NewGameBesideContinueStartsOver()
	{
		PlayerPrefs.SetInt("Level", 3);
		PlayerPrefs.SetInt("LevelEndScore", 30);
		PlayerPrefs.SetInt("isShield", 1);
		Host.Start();
		// With a saved level, Continue and new game sit at y 201 and 258, so the click at y 270
		// hits new game, which ignores the saved shield.
		Assert.Contains("button 222,201 187x53 empty\n  button 222,258 187x53 empty", Show());
		Assert.DoesNotContain("Shield : ", Play("click 300 270\nwait 0.1"));
		Assert.Contains("label Target : 50\n  label Score : 0\n  label Level : 1", Show());
	}

	[Fact]
	public void EscapeAndCloseButtonToggleTheQuitDialog()
	{
		Play("key escape\nwait 0.1");
		Assert.Contains("window 200,40 400x200 Quit Game.?", Show());
		Play("key escape\nwait 0.1");
		Assert.DoesNotContain("window", Show());
		// The close button at (575, 65) shuts the dialog as escape does.
		Play("key escape\nclick 575 65\nwait 0.1");
		Assert.DoesNotContain("window", Show());
	}

	[Fact]
	public void QuitDialogRatesShowsAdsAndExitsKeepingProgress()
	{
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetInt("Score", 40);
		Host.Start();
		Play("key escape");
		// The dialog's rate, more-games and exit buttons each act in turn; exiting keeps Level and
		// isMute but removes Score.
		Assert.Contains("open market://details?id=com.eldenia.ShootEm", Play("click 400 110"));
		Assert.Contains("ad: more games", Play("click 500 180"));
		Assert.Contains("ad: exit\nquit", Play("click 300 190"));
		Assert.True(Application.quit);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal("false", PlayerPrefs.GetString("isMute"));
		Assert.False(PlayerPrefs.HasKey("Score"));
	}

	[Fact]
	public void SpeakerMutesAcrossScenesAndUnmutes()
	{
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("volume"));
		// The click at (760, 440) hits the 70-pixel speaker button at (720, 400); mute sets the
		// volume to 0 and lasts across scenes.
		Play("click 760 440\nwait 0.1");
		Assert.Contains("button 720,400 70x70 mute", Show());
		Assert.Equal(0, AudioListener.volume);
		Assert.DoesNotContain("sound", Play("click 300 150\nwait 0.1\nkey escape\nclick 400 320\nwait 0.1"));
		Assert.Contains("scene Startup", Show());
		Assert.Contains("button 720,400 70x70 mute", Show());
		Play("click 760 440");
		Assert.Contains("sound button", Play("click 300 300"));
	}

	[Fact]
	public void BackgroundFramesFollowEachOther()
	{
		// The first printed texture is the background's, which changes from frame to frame.
		string first = Line(Show(), "texture");
		Play("wait 0.1");
		Assert.NotEqual(first, Line(Show(), "texture"));
	}
}
