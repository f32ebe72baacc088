using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : LevelTest
{
	[Fact]
	public void HudShowsTimerHealthAndAmmoAndHealsWithH()
	{
		Start();
		Assert.True(Drawn("4:59"));
		Assert.True(Drawn("10 / 90"));
		// The bar's width follows health: 311.3 here, halving to 155.6 at 500.
		Assert.Equal(311.3, Item("playerHealthBar").Rect.width, 1);
		hud.LevelTimer = 65.5f;
		hud.PlayerHealth = 500;
		Frames(1);
		// 65.5 seconds shows as 1:05, with the half second dropped.
		Assert.True(Drawn("1:05"));
		Assert.Equal(155.6, Item("playerHealthBar").Rect.width, 1);
		Key(KeyCode.H);
		// H spends one pack: 500 plus 333 gives 833, and the count falls from 10 to 9.
		Assert.Equal(833, hud.PlayerHealth);
		Assert.Equal(9, PlayerPrefs.GetInt("HealthPacks"));
	}

	[Fact]
	public void HealthPackStopsAt1000AndNeedsAPack()
	{
		Start();
		hud.PlayerHealth = 900;
		Click("HealthPacks");
		// 900 plus a pack is capped at 1000.
		Assert.Equal(1000, hud.PlayerHealth);
		Key(KeyCode.H);
		// At full health H uses no pack, so the count stays at the 9 left by the click.
		Assert.Equal(9, PlayerPrefs.GetInt("HealthPacks"));
		PlayerPrefs.SetInt("HealthPacks", 0);
		hud.PlayerHealth = 500;
		Key(KeyCode.H);
		Assert.Equal(500, hud.PlayerHealth);
	}

	[Fact]
	public void UnderFourHundredThePackButtonBlinksAndBreathingPlaysOncePerClip()
	{
		Start();
		hud.PlayerHealth = 300;
		int shown = 0;
		// 120 frames are two seconds at 60 frames a second; the button blinks, so it shows on only
		// part of them, hence the range of 30 to 90.
		for (int i = 0; i < 120; i++)
		{
			Frames(1);
			shown += Drawn("HealthPacks") ? 1 : 0;
		}
		Assert.InRange(shown, 30, 90);
		Assert.Equal(1, Logged("plays once breathing"));
		// Seventy more frames bring the second breath.
		Frames(70);
		Assert.Equal(2, Logged("plays once breathing"));
	}

	[Fact]
	public void NoAmmoBlinksWhenTheGunHasNoRoundsLeft()
	{
		// Load without Start seeds no packs, so the gun starts with no rounds.
		Load(1);
		int shown = 0;
		for (int i = 0; i < 120; i++)
		{
			Frames(1);
			shown += Drawn("NO AMMO") ? 1 : 0;
		}
		Assert.InRange(shown, 30, 90);
	}

	[Fact]
	public void PauseMenuStoresSoundMusicAndSensitivityThenResumes()
	{
		Start();
		Key(KeyCode.Escape);
		Assert.True(hud.isPause);
		Assert.True(Drawn("PauseBackground"));
		Tap(0.57f, 0.37f);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, AudioListener.volume);
		Tap(0.57f, 0.37f);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Tap(0.347f, 0.37f);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		// Turning music on does not lift the volume while sound is off.
		Assert.Equal(0, AudioListener.volume);
		Tap(0.57f, 0.37f);
		Tap(0.347f, 0.37f);
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Get<AudioSource>("CameraShifter").isPlaying);
		Tap(0.585f, 0.62f);
		Assert.Equal(2, PlayerPrefs.GetInt("Sensitivity"));
		Tap(0.2f, 0.62f);
		Assert.Equal(0, PlayerPrefs.GetInt("Sensitivity"));
		// This tap resumes the game.
		Tap(0.74f, 0.695f);
		Assert.False(hud.isPause);
	}

	[Fact]
	public void EscapeCyclesPauseAndQuitBoxAndYesReturnsTheClip()
	{
		Start();
		Key(KeyCode.Escape);
		// A second Escape swaps the pause box for the quit box, and a third brings the pause box
		// back.
		Key(KeyCode.Escape);
		Assert.True(Drawn("QuitBackground"));
		Key(KeyCode.Escape);
		Assert.True(Drawn("PauseBackground"));
		Key(KeyCode.Escape);
		// The quit box's right button closes it and leaves the game paused.
		Tap(0.65f, 0.6f);
		Assert.False(hud.isQuit);
		Assert.True(hud.isPause);
		Key(KeyCode.Escape);
		Tap(0.35f, 0.6f);
		Assert.Equal(0, Application.loadedLevel);
		// The clip comes back: 10 loaded plus 90 in packs gives the 100 seeded.
		Assert.Equal(100, PlayerPrefs.GetInt("AmmoPacks"));
	}

	[Fact]
	public void GameOverCountsOnceShowsTheAdOnceAndRetryReloads()
	{
		Start();
		hud.PlayerHealth = 0;
		// Ten frames at zero health must still count the fail and show the ad only once.
		Frames(10);
		Assert.True(hud.isGameOver);
		Assert.True(Drawn("MissionFail"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsFailedMax"));
		Assert.Equal(1, Logged("interstitial shown (ca-app-pub"));
		// Retry builds the scene again, so the manager is a new object.
		Tap(0.35f, 0.6f);
		Assert.Equal(100, PlayerPrefs.GetInt("AmmoPacks"));
		Assert.NotSame(hud, Get<GamePlayScript>("GamePlayManager"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TimeRunningOutEndsTheMissionAndQuitGoesToTheMenu()
	{
		Start(3);
		hud.LevelTimer = 0.01f;
		// One frame is 1/60 of a second, more than the 0.01 left on the timer.
		Frames(2);
		Assert.True(Drawn("MissionFail"));
		Tap(0.65f, 0.6f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(100, PlayerPrefs.GetInt("AmmoPacks"));
	}

	[Fact]
	public void SecondHudPauseDisablesTheControlsAndResumeRestoresThem()
	{
		Start();
		// Nothing sets SoundOn before Start, so loading the level writes True itself.
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.True(Drawn("clockFG"));
		Click("texPause");
		Assert.True(GamePlay.isPause);
		Assert.True(Drawn("gamePause"));
		// Pausing stops time and turns off the player's input and gun.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<FPSInputController>("Player").enabled);
		Assert.False(Get<GunHanddle>("Player").enabled);
		Tap(0.27f, 0.62f);
		Assert.False(GamePlay.isPause);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<FPSController>("Player").enabled);
	}

	[Fact]
	public void SecondHudAppliesMusicAndSoundPrefsAndWarnsUnder180Once()
	{
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.SetString("SoundOn", "False");
		Start();
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Get<AudioSource>("Music").enabled);
		hud.PlayerHealth = 150;
		// At 150, under 180, three frames log the warning only once.
		Frames(3);
		Assert.Equal(1, Logged("plays once zombieAttack1"));
	}

	[Fact]
	public void SecondHudGameOverKeepsTheBestScoreAndMenuLeaves()
	{
		Start(4);
		Assert.True(Drawn("Score : 0"));
		GamePlay.score = 7;
		hud.PlayerHealth = 0;
		Frames(1);
		// Game over keeps 7 as the best score.
		Assert.Equal(7, PlayerPrefs.GetInt("bestScore"));
		Assert.True(Drawn("levelFail"));
		Assert.False(Get<FPSInputController>("Player").enabled);
		Tap(0.48f, 0.62f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ZoomSlidersSetTheGunsZoomStepAndTheView()
	{
		Start();
		Key(KeyCode.Space);
		Mouse(1);
		Assert.True(FPSInputController.slider);
		Rect[] sliders = Host.Drawn.Where(item => item.Kind == "Slider").Select(item => item.Rect).ToArray();
		// A press one pixel below the top of the first slider yields about its top value, which
		// sets step 3 and narrows the view to 12.
		Host.Touch(sliders[0].x + 1, sliders[0].y + 1);
		Frames(2);
		Assert.Equal(3, Gun.SliderValue);
		Assert.Equal(12, Camera.main.fieldOfView);
		// A press near the bottom of the second slider drives the step to about 0.
		Host.Touch(sliders[1].x + 1, sliders[1].y + sliders[1].height - 1);
		Frames(1);
		Assert.InRange(Gun.SliderValue, 0, 0.1f);
		// A second press of button 1 leaves zoom, and the view returns to 60.
		Mouse(1);
		Frames(1);
		Assert.Equal(60, Camera.main.fieldOfView);
	}
}
