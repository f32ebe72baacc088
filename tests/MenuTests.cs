/*
 * Loads the menu scene and checks the first-run seeding of packs and levels, the store buttons and
 * the level unlock chain. It also checks the Google Play Games sign-in, achievement reports and
 * score posts. The OnceOnly pref decides whether the menu signs in by itself: after a first run it
 * is 1, and a test that presets it to 1 sees no automatic sign-in until the corner button is
 * tapped.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuSeedsPacksAddsTwoAndLoadsUnlockedLevels()
	{
		Load(0);
		// A fresh menu seeds 10 health packs, 100 ammo packs and levels 1 to 3 at 1. Each store
		// click adds 2.
		Assert.Equal(10, PlayerPrefs.GetInt("HealthPacks"));
		Assert.Equal(100, PlayerPrefs.GetInt("AmmoPacks"));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("Level1"), PlayerPrefs.GetInt("Level2"), PlayerPrefs.GetInt("Level3") });
		Click("Health Packs");
		Click("Ammo");
		Assert.Equal(12, PlayerPrefs.GetInt("HealthPacks"));
		Assert.Equal(102, PlayerPrefs.GetInt("AmmoPacks"));
		Assert.False(Drawn("Level 4"));
		for (int i = 1; i <= 3; i++)
			PlayerPrefs.SetInt("Level" + i, 2);
		Frames(2);
		// Marking levels 1 to 3 done (2) unlocks Level4 within two frames, and its button then
		// loads scene 4.
		Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
		Click("Level 4");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void UnlockChainOpensEachNextLevelAndKeepsCompletedOnes()
	{
		Load(0);
		PlayerPrefs.SetInt("Level1", 2);
		PlayerPrefs.SetInt("Level2", 2);
		Frames(1);
		// With only levels 1 and 2 done, Level4 stays locked. Marking 4 to 9 done unlocks Level10
		// and leaves Level5 at 2.
		Assert.Equal(0, PlayerPrefs.GetInt("Level4"));
		for (int level = 4; level <= 9; level++)
			PlayerPrefs.SetInt("Level" + level, 2);
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Level10"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level5"));
		Assert.True(Drawn("Level 10"));
	}

	[Fact]
	public void AchievementsAreReportedOnceAndScoresPostedOncePerVisit()
	{
		Load(0);
		var platform = Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, PlayerPrefs.GetInt("OnceOnly"));
		// The first visit posts 5 scores and later frames post none. Loading the menu again posts
		// another 5, for 10.
		Assert.Equal(5, platform.scores.Count);
		PlayerPrefs.SetInt("HeadShots", 50);
		PlayerPrefs.SetInt("Level4", 2);
		Frames(3);
		// 50 head shots and a finished level 4 are each reported once, at 100.
		Assert.Equal(new[] { "achievement_levels_1 100", "achievement_headshots_50 100" }, platform.achievements);
		Assert.Equal(5, platform.scores.Count);
		Tap(0.05f, 0.07f);
		Assert.Equal(1, Logged("play games: achievements [achievement_levels_1 100, achievement_headshots_50 100]"));
		Tap(0.15f, 0.07f);
		Assert.Equal(1, Logged("play games: leaderboards [leaderboard_master_assassin 0"));
		Load(0);
		Assert.Equal(10, platform.scores.Count);
		Get<MenuScript>("Main Camera").isStore = true;
		Frames(1);
		Assert.True(Drawn("Ammo"));
		// In the store, the Ammo item is drawn and no item with an empty label is.
		Assert.False(Drawn(""));
	}

	[Fact]
	public void SignInRunsOncePerPrefsStoreAndTheCornerButtonSignsIn()
	{
		// OnceOnly preset to 1 stops the automatic sign-in. Tapping the corner button signs in,
		// and one frame later two achievements are reported.
		PlayerPrefs.SetInt("OnceOnly", 1);
		PlayerPrefs.SetInt("HeadShots", 100);
		Load(0);
		Assert.False(Social.localUser.authenticated);
		Assert.Empty(((PlayGamesPlatform)Social.Active).achievements);
		Tap(0.15f, 0.07f);
		Assert.True(Social.localUser.authenticated);
		Frames(1);
		Assert.Equal(2, ((PlayGamesPlatform)Social.Active).achievements.Count);
	}
}
