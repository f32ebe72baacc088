/*
 * Plays a level scene in xUnit through simulated keys, mouse clicks, taps and frame steps, then
 * checks the results in PlayerPrefs, component fields, object counts, logged audio and drawn GUI
 * items. Some tests set PlayerPrefs or static flags before Start so that setup reads them, and
 * later assertions read the same keys back. The checks cover the camera hand-over from patrol to
 * player, shooting, reloading, cash and kill rewards, enemy movement and pausing, rockets, the
 * boss wave and level unlocking, HUD markers, lights and music, and screenshots.
 */
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : LevelTest
{
	[Fact]
	public void PatrolCameraShowsUntilAKeyThenThePlayerCameras()
	{
		// Cleared first so that the true value checked after the key press must come from the
		// hand-over and not from an earlier test.
		CameraStatus.isCrosshair = false;
		Start();
		Assert.Equal("PatrolCamera", Camera.main.name);
		Assert.False(Get<Gun>("GunCamera").gameObject.activeSelf);
		// Until a key is pressed, the patrol camera is live, the gun camera object is inactive and
		// the radar flag is on; Space flips all of them.
		Assert.True(CameraStatus.isReadarActive);
		Key(KeyCode.Space);
		Assert.Equal("FPSCamera", Camera.main.name);
		Assert.True(Get<Gun>("GunCamera").gameObject.activeSelf);
		Assert.False(Get<Camera>("PatrolCamera").gameObject.activeSelf);
		Assert.True(CameraStatus.isCrosshair);
		Assert.False(CameraStatus.isReadarActive);
	}

	[Fact]
	public void RifleShotHitsTheBodyAndStartsTheFightLookTurnsAndPauseDisablesIt()
	{
		// Set before Start so that the look code reads a sensitivity of 2; with it, a horizontal
		// mouse move of 10 leaves the player's yaw at 40 degrees.
		PlayerPrefs.SetInt("Sensitivity", 2);
		Start();
		Gun gun = Get<Gun>("GunCamera");
		Key(KeyCode.Space);
		Mouse(0);
		// One shot leaves 9 rounds in the clip, the Mafia body hit leaves it at 50 hp, and the
		// static attack flag turns on.
		Assert.Equal(9, gun.Clip);
		Assert.Equal(50, Get<StatusSniper>("Mafia").hp);
		Assert.True(FPSInputController.attack);
		Host.MouseMove(10, 0);
		Frames(1);
		// The last argument is xUnit's precision in decimal places, so the yaw only has to round
		// to 40.0.
		Assert.Equal(40, Get<Transform>("Player").eulerAngles.y, 1);
		// Escape pauses the game: the next click and mouse move must change neither the clip nor
		// the yaw.
		Key(KeyCode.Escape);
		Mouse(0);
		Host.MouseMove(10, 0);
		Frames(1);
		Assert.Equal(9, gun.Clip);
		Assert.Equal(40, Get<Transform>("Player").eulerAngles.y, 1);
	}

	[Fact]
	public void HeadShotGoesToTheHeadFormAndIsCounted()
	{
		Start();
		Key(KeyCode.Space);
		// Tilts the view up by 2.7 so that the next shot lands on the head; that counts one head
		// shot and scales the head marker to 0.6 on x.
		Host.MouseMove(0, 2.7f);
		Frames(1);
		Mouse(0);
		Assert.Equal(1, PlayerPrefs.GetInt("HeadShots"));
		Assert.Equal(0.6f, Get<Transform>("headCube").localScale.x, 3);
	}

	[Fact]
	public void EmptyClipReloadsFromThePacksAndAnEmptyStashDoesNothing()
	{
		Start();
		Gun gun = Get<Gun>("GunCamera");
		Key(KeyCode.Space);
		// With an empty clip and one pack in the prefs, the first click uses up the pack and the
		// clip still reads 0. The second click then finds nothing to fire or reload, so the Mafia
		// keeps its 50 hp.
		gun.Clip = 0;
		PlayerPrefs.SetInt("AmmoPacks", 1);
		Mouse(0);
		Assert.Equal(0, gun.Clip);
		Assert.Equal(0, PlayerPrefs.GetInt("AmmoPacks"));
		Mouse(0);
		Assert.Equal(50, Get<StatusSniper>("Mafia").hp);
		Assert.Equal(0, gun.AmmoPack);
	}

	[Fact]
	public void HitsPayCashAndTheKillSwapsInADeadBodyOnce()
	{
		Start();
		StatusSniper mafia = Get<StatusSniper>("Mafia");
		// Two 40-point hits, one through the overload with an extra 0 argument, take hp to 20 and
		// pay 20 cash, which is also the HUD's cash per kill. TotalKills stays 0 until two more
		// hits kill the Mafia.
		mafia.Dead(1);
		mafia.ApplyDamage(40, Vector3.forward);
		mafia.ApplyDamage(40, Vector3.forward, 0);
		Frames(1);
		Assert.Equal(20, mafia.hp);
		Assert.Equal(20, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(20, hud.cashPerKill);
		Assert.Equal(0.6f, Get<Transform>("headCube").localScale.x, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("TotalKills"));
		mafia.ApplyDamage(40, Vector3.forward);
		mafia.ApplyDamage(40, Vector3.forward);
		Frames(1);
		// After the kill, the Mafia is gone and exactly one DeadBody clone takes its place.
		// TotalKills becomes 1, TotalCash reaches 30 and "$30" is drawn.
		Assert.Equal(0, Count("Mafia"));
		Assert.Equal(1, Count("DeadBody(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalKills"));
		Assert.Equal(30, PlayerPrefs.GetInt("TotalCash"));
		Assert.True(Drawn("$30"));
	}

	[Fact]
	public void EnemiesRunToTheirPointsAttackAndShowBlood()
	{
		Start();
		Key(KeyCode.Space);
		// Ninety frames after the hand-over, the Terrorist has run to within 1 unit of one of its
		// route points. The Mafia plays its attack animation, bullets exist and a blood item has
		// been drawn.
		Frames(90);
		Transform terrorist = Get<Transform>("Terrorist");
		Assert.True(terrorist.GetComponent<MarineTroopHitDownToRun>().enabled);
		Assert.False(terrorist.GetComponent<ActivationCodeHitDown>().activate);
		Assert.Contains(terrorist.GetComponent<MarineTroopHitDownToRun>().terroristPoints, point => Vector3.Distance(point.position, terrorist.position) <= 1);
		Assert.True(Get<Animation>("Mafia").IsPlaying("attack"));
		Assert.True(Count("Bullet(Clone)") > 0);
		Assert.Contains(Host.Drawn, item => item.Text.StartsWith("blood"));
	}

	[Fact]
	public void EnemiesHoldWhilePaused()
	{
		Start();
		MarineTroopHitDownToRun mafia = Get<MarineTroopHitDownToRun>("Mafia");
		mafia.terroristPoints = new Transform[0];
		mafia.takeCoverAnim = null;
		Key(KeyCode.Escape);
		Vector3 start = Get<Transform>("Terrorist").position;
		Frames(60);
		// While paused for 60 frames, the Terrorist does not move at all.
		Assert.Equal(start, Get<Transform>("Terrorist").position);
		// The two taps are at fixed screen fractions; the bullets that appear over the following
		// 120 frames show that play has resumed.
		Tap(0.74f, 0.695f);
		Tap(0.27f, 0.62f);
		Frames(120);
		Assert.True(Count("Bullet(Clone)") > 0);
		// Pausing again freezes everything for 400 frames: positions, the bullet count, a zero
		// attack animation speed and no changePosition or Animation() log lines.
		Key(KeyCode.Escape);
		start = Get<Transform>("Terrorist").position;
		int bullets = Count("Bullet(Clone)");
		Frames(400);
		Assert.Equal(start, Get<Transform>("Terrorist").position);
		Assert.Equal(bullets, Count("Bullet(Clone)"));
		Assert.Equal(0, Get<Animation>("Mafia")["attack"].speed);
		Assert.Equal(0, Logged("changePosition") + Logged("Animation()"));
	}

	[Fact]
	public void EnemyShotsSpawnBulletsAndOneInThreeAtThePlayerTakesDamage()
	{
		Load(1);
		hud = Get<GamePlayScript>("GamePlayManager");
		BulletFireScript gun = Get<BulletFireScript>("Mafia");
		// Thirty direct shots each spawn one bullet. The health lost is left a wide range because
		// which shots hit the player is random, but it must come in steps of 5.
		int health = hud.PlayerHealth, bullets = Count("Bullet(Clone)");
		for (int i = 0; i < 30; i++)
			gun.BulletFire();
		Assert.Equal(bullets + 30, Count("Bullet(Clone)"));
		Assert.InRange(health - hud.PlayerHealth, 25, 125);
		Assert.Equal(0, (health - hud.PlayerHealth) % 5);
		// With the Player object inactive, thirty more shots cost no health at all.
		Get<Transform>("Player").gameObject.SetActive(false);
		health = hud.PlayerHealth;
		for (int i = 0; i < 30; i++)
			gun.BulletFire();
		Assert.Equal(health, hud.PlayerHealth);
	}

	[Fact]
	public void RocketHittingThePlayerIsHiddenAndExplodesForThreeSeconds()
	{
		Start();
		Frames(90);
		// Within 90 frames, a rocket has hit the player: its hit sound is logged and the Rocket
		// clone is left inactive instead of being destroyed.
		Assert.True(Logged("audio: rocketHit plays at") > 0);
		Assert.Contains(Host.Objects, g => g.name == "Rocket(Clone)" && !g.activeSelf);
		GameObject explosion = Host.Objects.First(g => g.name == "Explosion(Clone)");
		Frames(181);
		// Unity's overloaded == treats a destroyed object as null, so this checks that the
		// explosion was removed within the next 181 frames.
		Assert.True(explosion == null);
	}

	[Fact]
	public void RocketIsSilentWhenSoundIsOff()
	{
		// With SoundOn stored as the string "False", the rocket still explodes but never logs its
		// hit sound.
		PlayerPrefs.SetString("SoundOn", "False");
		Start();
		Frames(90);
		Assert.True(Count("Explosion(Clone)") > 0);
		Assert.Equal(0, Logged("rocketHit"));
	}

	[Fact]
	public void RocketHittingAnUntaggedObjectIsHiddenAndExplodes()
	{
		Start();
		// An untagged collider of radius 3 is placed in the rocket's path. The rocket hides itself
		// and explodes there without playing the player-hit sound.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(5, 4.5f, 15);
		wall.AddComponent<Collider>().radius = 3;
		Frames(90);
		Assert.Contains(Host.Objects, g => g.name == "Rocket(Clone)" && !g.activeSelf);
		Assert.True(Count("Explosion(Clone)") > 0);
		Assert.Equal(0, Logged("rocketHit"));
	}

	[Fact]
	public void BossesArriveOnceTheLevelIsEmptyAndTheirDeathClearsTheLevel()
	{
		Start(4);
		var activation = Get<EnemyActivationScriptLevelOne>("GamePlayManager");
		// Killing every listed enemy empties the level. Within 310 frames, two Boss clones spawn,
		// and the boss entry camera takes over from the main player camera.
		foreach (GameObject enemy in activation.levelEnemies)
			enemy.GetComponent<StatusSniper>().ApplyDamage(1000, Vector3.zero);
		Frames(310);
		GameObject[] bosses = Host.Objects.Where(g => g.name == "Boss(Clone)").ToArray();
		Assert.Equal(2, bosses.Length);
		Assert.True(activation.bossEntryCamera.enabled);
		Assert.False(activation.mainPlayerCamera.enabled);
		// After another 180 frames, the entry camera is off, the action camera is active and both
		// bosses' run scripts are enabled.
		Frames(180);
		Assert.False(activation.bossEntryCamera.enabled);
		Assert.True(activation.actionCamera.activeSelf);
		Assert.All(bosses, boss => Assert.True(boss.GetComponent<MarineTroopHitDownToRun>().enabled));
		foreach (GameObject boss in bosses)
			boss.GetComponent<StatusSniper>().ApplyDamage(1000, Vector3.zero);
		Frames(360);
		Assert.True(Drawn("LevelClear"));
		Frames(10);
		// Clearing level 4 records 1 in LevelsClearedMax, marks Level4 done (2) and unlocks Level5
		// (1). The tap then adds 90 on top of the 50 in both Cash and TotalCash, and level 4 is
		// loaded again.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsClearedMax"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level4"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level5"));
		Tap(0.35f, 0.6f);
		Assert.Equal(50 + 90, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(50 + 90, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void LevelClearUnlocksLevelFourOnceOneAndTwoAreDoneAndKeepsCompletedLevels()
	{
		// Level7 is preset to done, so the check below shows that clearing other levels never
		// lowers a finished level.
		PlayerPrefs.SetInt("Level7", 2);
		foreach (int level in new[] { 2, 1, 6 })
		{
			// Cleared in the order 2, 1, 6. After level 2 alone, Level4 stays 0; once level 1 is
			// also done, it becomes 1 and stays 1 after level 6. Level3 is never touched.
			Start(level);
			hud.isLevelClear = hud.isPause = true;
			Frames(1);
			Assert.Equal(2, PlayerPrefs.GetInt("Level" + level));
			Assert.Equal(level == 2 ? 0 : 1, PlayerPrefs.GetInt("Level4"));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level7"));
	}

	[Fact]
	public void CrosshairShowsTheHeadMarkerAndBarsShowWhenDue()
	{
		Start();
		// Only the first head marker renderer starts enabled. The health bar is hidden and faces
		// the CameraShifter: the gap between its forward vector and the direction to the shifter
		// is 0 to three decimals.
		Renderer[] heads = Host.Objects.Where(g => g.name == "headCube").Select(g => g.GetComponent<Renderer>()).ToArray();
		Assert.True(heads[0].enabled);
		Assert.False(heads[1].enabled);
		Transform bar = Get<Transform>("HealthBar");
		Assert.False(bar.renderer.enabled);
		Assert.Equal(0, Vector3.Distance(bar.forward, (Get<Transform>("CameraShifter").position - bar.position).normalized), 3);
		Assert.False(Drawn("enemyHealthFG"));
		var prefab = Get<EnemyActivationScriptLevelOne>("GamePlayManager").prefab;
		// A boss instance placed in the scene shows its BossIndicator after one shot and frame,
		// and the enemy health bar starts being drawn.
		var boss = (GameObject)Object.Instantiate(prefab, new Vector3(0, 1, 40), Quaternion.identity);
		Mouse(0);
		Frames(1);
		Assert.True(boss.transform.Find("BossIndicator").renderer.enabled);
		Assert.True(Drawn("enemyHealthFG"));
		Vector3 top = Camera.main.WorldToScreenPoint(Get<Transform>("Mafia").position + Vector3.up);
		// GUI rectangles count y down from the top while WorldToScreenPoint counts it up from the
		// bottom, so the bar's y is compared with the screen height minus the point's y.
		Assert.Contains(Host.Drawn, item => item.Text == "enemyHealthFG" && System.Math.Abs(item.Rect.y - (Screen.height - top.y)) < 1);
	}

	[Fact]
	public void LightsBlinkPropsHandOnTheirChildrenAndMusicFollowsTheFight()
	{
		Start();
		Frames(10);
		Light[] lights = Enumerable.Range(1, 6).Select(i => Get<Light>("Light" + i)).ToArray();
		// The six lights are off at frame 10 and all on 60 frames later. No debris exists, the
		// crate stays under Props and clip1 has been logged once.
		Assert.All(lights, light => Assert.False(light.enabled));
		Frames(60);
		Assert.All(lights, light => Assert.True(light.enabled));
		Assert.Equal(0, Count("Debris"));
		Assert.Equal("Props", Get<Transform>("Crate1").parent.name);
		Assert.Equal(1, Logged("plays clip1"));
		Mouse(0);
		Frames(1);
		// The first shot starts the fight, which logs the looping music once.
		Assert.Equal(1, Logged("plays music (loop)"));
	}

	[Fact]
	public void TSavesNumberedScreenshotsAtTwiceTheScreenSize()
	{
		Start();
		// Two T presses write "Screenshot 0.png" and "Screenshot 1.png".
		Key(KeyCode.T);
		Key(KeyCode.T);
		byte[] png = File.ReadAllBytes("Screenshot 1.png");
		// A PNG's IHDR chunk stores width at byte 16 and height at byte 20 as big-endian ints. The
		// expected 2560x1440 is twice the screen size the test name refers to.
		Assert.Equal(2560, BinaryPrimitives.ReadInt32BigEndian(png[16..]));
		Assert.Equal(1440, BinaryPrimitives.ReadInt32BigEndian(png[20..]));
		File.Delete("Screenshot 1.png");
		File.Delete("Screenshot 0.png");
	}
}
