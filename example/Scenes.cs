/*
 * Builds the objects of one scene on Host's request and wires the game's components together
 * through their fields. Make creates and places every GameObject. Menu sets up the camera with its
 * leaderboard and achievement IDs. Level lays out the player rig, prefabs, enemies, the
 * GamePlayManager's scripts and the world. Enemy assembles each enemy with a muzzle, a bone chain
 * ending in a tagged head, and a health bar; objects passed to Host.Prefab leave the scene and
 * appear only as Instantiate copies, so their references are set before that call.
 */
using UnityEngine;

/// <summary>
/// The scene data an engine would load, set on the game's own components: scene 0 is the menu, 1 to 10
/// are the levels, built alike. Textures, clips and skins are blank placeholders with names and sizes.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Enemy splits this on '/' to build one child per part, and StatusSniper.headCubePath gets the
	/// same string, so the chain built and the path handed over match.
	/// </summary>
	const string HeadPath = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/headCube";

	public static void Build(int level)
	{
		// Any number but 0, negative or above 10 included, builds the same level.
		if (level == 0)
			Menu();
		else
			Level();
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		// The parent is set before localPosition, so the position is an offset from the parent. In
		// the other order it would stay a world position, since the stub's parent setter keeps
		// world placement.
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	static Vector3 At(float x, float y, float z) { return new Vector3(x, y, z); }
	static Texture Tex(string name, int width = 64, int height = 64) { return new Texture(name, width, height); }
	static AudioClip Sound(string name, float length = 2) { return new AudioClip(name, length); }
	static AnimationClip Anim(string name) { return new AnimationClip(name, 1); }

	static GUISkin Skin()
	{
		// Array entries start null; the loop fills each one with a default style.
		var skin = new GUISkin { customStyles = new GUIStyle[7] };
		for (int i = 0; i < skin.customStyles.Length; i++)
			skin.customStyles[i] = new GUIStyle();
		return skin;
	}

	static void Menu()
	{
		GameObject camera = Make("Main Camera", At(0, 1, -10), null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<MenuScript>();
		LeaderboardAchievement board = camera.AddComponent<LeaderboardAchievement>();
		board.levelAchievementID = new string[10];
		// Index 0 gets "achievement_levels_1" and index 9 gets "achievement_levels_10".
		for (int i = 0; i < 10; i++)
			board.levelAchievementID[i] = "achievement_levels_" + (i + 1);
		board.headshots50AID = "achievement_headshots_50";
		board.headshots100AID = "achievement_headshots_100";
		board.kills100AID = "achievement_kills_100";
		board.gold100barsAID = "achievement_gold_100";
		board.totalCash20000AID = "achievement_total_cash_20000";
		board.currentCash5000AID = "achievement_cash_5000";
		board.healthpacks100AID = "achievement_health_packs_100";
		board.bullets1000AID = "achievement_bullets_1000";
		board.allHeadshotsAID = "achievement_all_headshots";
		board.MasterAssassinLID = "leaderboard_master_assassin";
		board.GoldMaxLID = "leaderboard_gold";
		board.LevelsClearedMaxLID = "leaderboard_levels_cleared";
		board.TotalKillsLID = "leaderboard_total_kills";
		board.HeadShotsLID = "leaderboard_head_shots";
		board.leaderguiSkin = Skin();
	}

	static void Level()
	{
		// The player's rig: the patrol camera shows until CameraStatus hands over to FPSCamera and GunCamera.
		GameObject shifter = Make("CameraShifter", At(0, 1, 0));
		// HeadShot plays through its audio property, which reads this AudioSource. With the 3
		// second breathing clip, breathing restarts at most every 3 seconds of game time.
		shifter.AddComponent<AudioSource>();
		shifter.AddComponent<HeadShot>().breathingClip = Sound("breathing", 3);
		// Child of the shifter at local zero, so the player stands at world (0, 1, 0).
		GameObject player = Make("Player", At(0, 0, 0), shifter.transform, "Player");
		player.AddComponent<Collider>().radius = 1;
		FPSController look = player.AddComponent<FPSController>();
		FPSInputController fire = player.AddComponent<FPSInputController>();
		GunHanddle zoom = player.AddComponent<GunHanddle>();
		GameObject fpsCamera = Make("FPSCamera", At(0, 0, 0), player.transform, "MainCamera");
		fpsCamera.AddComponent<Camera>();
		GameObject gunCamera = Make("GunCamera", At(0, 0, 0), player.transform);
		gunCamera.AddComponent<Camera>();
		// One Gun on GunCamera is shared: FPSInputController fires it and GunHanddle toggles its
		// zoom.
		fire.gun = zoom.gun = gunCamera.AddComponent<Gun>();
		GameObject patrolCamera = Make("PatrolCamera", At(0, 1, 0), null, "MainCamera");
		patrolCamera.AddComponent<Camera>();
		GameObject bossCamera = Make("BossEntryCamera", At(0, 6, 5), null, "MainCamera");
		bossCamera.AddComponent<Camera>().enabled = false;
		GameObject actionCamera = Make("ActionCamera", At(0, 3, -3));
		// Inactive from the start, so GameObject.Find and FindGameObjectsWithTag skip it.
		actionCamera.SetActive(false);

		// Prefabs.
		GameObject flame = Host.Prefab(Make("Flame", At(0, 0, 0)));
		GameObject deadBody = Host.Prefab(Make("DeadBody", At(0, 0, 0)));
		GameObject explosion = Host.Prefab(Make("Explosion", At(0, 0, 0)));
		GameObject bullet = Make("Bullet", At(0, 0, 0));
		bullet.AddComponent<Rigidbody>();
		// The Rigidbody is added before Prefab so every copy carries one, because Copy recreates
		// each component of the original.
		Host.Prefab(bullet);
		GameObject rocket = Make("Rocket", At(0, 0, 0));
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<Collider>().radius = 0.3f;
		EnemyRocketBullet rocketScript = rocket.AddComponent<EnemyRocketBullet>();
		// The script points at the rocket's own transform. Instantiate remaps references that lead
		// inside the original, so each copy points at its own transform.
		rocketScript.bullet = rocket.transform;
		// The explosion lies outside the rocket, so every copy keeps pointing at the same
		// explosion prefab.
		rocketScript.prefebExplosion = explosion;
		rocketScript.HeliRocketFireSound = Sound("rocketHit");
		Host.Prefab(rocket);

		// Enemies, facing the player; Mafia stands straight ahead of the player's view.
		Transform[] mafiaPoints = { Make("MafiaPoint1", At(-3, 1, 19)).transform, Make("MafiaPoint2", At(3, 1, 19)).transform };
		Transform[] terroristPoints = { Make("TerroristPoint1", At(-14, 1, 22)).transform, Make("TerroristPoint2", At(-10, 1, 22)).transform, Make("TerroristPoint3", At(-12, 1, 18)).transform };
		Transform[] heliPoints = { Make("HeliPoint1", At(8, 8, 29)).transform, Make("HeliPoint2", At(12, 8, 29)).transform };
		Transform[] bossPoints = { Make("BossPoint1", At(-6, 1, 24)).transform, Make("BossPoint2", At(6, 1, 24)).transform, Make("BossPoint3", At(0, 1, 30)).transform };
		// All three face the player. The Helicopter uses the mafia type but fires the rocket
		// prefab instead of the bullet.
		GameObject[] levelEnemies = {
			Enemy("Mafia", At(0, 1, 20), MarineTroopHitDownToRun.Enemies.mafia, At(0, 1, 19), mafiaPoints, bullet, flame, deadBody),
			Enemy("Terrorist", At(-12, 1, 25), MarineTroopHitDownToRun.Enemies.terrorist, At(-12, 1, 23), terroristPoints, bullet, flame, deadBody),
			Enemy("Helicopter", At(10, 8, 30), MarineTroopHitDownToRun.Enemies.mafia, At(10, 8, 29), heliPoints, rocket, flame, deadBody),
		};
		// Index 1 is the Terrorist, the only one set to take cover.
		levelEnemies[1].GetComponent<MarineTroopHitDownToRun>().coverBehavior = true;
		// Index 2 is the Helicopter: radius 2 replaces the 0.8 that Enemy gave.
		levelEnemies[2].GetComponent<Collider>().radius = 2;
		// With no destination, its ActivationCodeHitDown stays inactive and the boss is left for
		// the spawner.
		GameObject boss = Enemy("Boss", At(0, 1, 60), MarineTroopHitDownToRun.Enemies.boss, null, bossPoints, bullet, flame, deadBody);
		boss.GetComponent<StatusSniper>().hp = 200;
		// Renamed before Prefab, so each boss copy carries BossIndicator. The Find works because
		// Enemy makes HealthBar a direct child.
		boss.transform.Find("HealthBar").gameObject.name = "BossIndicator";
		Host.Prefab(boss);

		// ActivationCodeHitDown.Start finds this object by the name GamePlayManager, so the name
		// must stay and the object must be active.
		GameObject manager = Make("GamePlayManager", At(0, 0, 0));
		manager.AddComponent<AudioSource>();
		GamePlayScript hud = manager.AddComponent<GamePlayScript>();
		hud.pauseMenuSkin = Skin();
		hud.playerHealthBar = Tex("playerHealthBar", 256, 16);
		hud.playerHealthBackground = Tex("playerHealthBackground", 256, 32);
		hud.pauseButton = Tex("pauseButton");
		hud.timeTexture = Tex("timeTexture", 128, 64);
		hud.HealthPacks = Tex("HealthPacks");
		hud.QuitBackground = Tex("QuitBackground", 512, 512);
		hud.MissionFail = Tex("MissionFail", 512, 512);
		hud.LevelClear = Tex("LevelClear", 512, 512);
		hud.PauseBackground = Tex("PauseBackground", 512, 512);
		hud.AmmoTex = Tex("AmmoTex", 128, 64);
		hud.buttonbg = Tex("buttonbg");
		hud.OnButton = Tex("OnButton");
		hud.OffButton = Tex("OffButton");
		hud.cashTex = Tex("cashTex");
		hud.pauseTexWidthMul = hud.pauseTexHeightMul = 0.001f;
		hud.pauseElementsWidthMul = hud.pauseButtonWidthFactor = hud.timerWidthFactor = hud.healthBGWidthFactor = 0.001f;
		hud.pauseElementsHeightMul = hud.pauseButtonHeightFactor = 0.0015f;
		hud.healthBarWidthFactor = 0.00095f;
		hud.leftPositionOffset = 0.3f;
		hud.topPositionOffset = 0.2f;
		hud.healthBarHeightFactor = 0.85f;
		hud.pauseTimeWidthSpacing = 1.1f;
		hud.timerHealthSpacing = 1.05f;
		hud.healthBarSpacing = 0.7f;
		hud.getReady = Sound("getReady");
		hud.backgroundMusic = Sound("backgroundMusic", 60);

		EnemyActivationScriptLevelOne activation = manager.AddComponent<EnemyActivationScriptLevelOne>();
		activation.levelEnemies = levelEnemies;
		activation.playerTransform = player;
		// Two spawn points and two attack points; the bool array starts all false.
		activation.enemyInstTransforms = new[] { Make("BossSpawn1", At(-20, 1, 40)).transform, Make("BossSpawn2", At(20, 1, 40)).transform };
		activation.enemyAttackPositions = new[] { Make("BossAttack1", At(-5, 1, 26)).transform, Make("BossAttack2", At(5, 1, 26)).transform };
		activation.prefab = boss;
		activation.takeCoverBehavior = new bool[2];
		activation.bossEntryCamera = bossCamera.GetComponent<Camera>();
		activation.mainPlayerCamera = fpsCamera.GetComponent<Camera>();
		activation.gunViewCamera = gunCamera.GetComponent<Camera>();
		activation.actionCamera = actionCamera;

		CameraStatus cameras = manager.AddComponent<CameraStatus>();
		cameras.patrolingCamera = patrolCamera;
		cameras.mainCamra = fpsCamera;
		cameras.gunViewCamra = gunCamera;
		// Both gun and gunViewCamra are given the same GunCamera object.
		cameras.gun = gunCamera;

		GamePlay gamePlay = manager.AddComponent<GamePlay>();
		gamePlay.zombieAttack1 = Sound("zombieAttack1");
		gamePlay.zombieAttack2 = Sound("zombieAttack2");
		gamePlay.guiSkin = Skin();
		gamePlay.texPause = Tex("texPause");
		gamePlay.clockBG = Tex("clockBG", 256, 32);
		gamePlay.clockFG = Tex("clockFG", 256, 32);
		gamePlay.texScore = Tex("texScore");
		gamePlay.texBest = Tex("texBest");
		gamePlay.texBG = Tex("texBG");
		gamePlay.levelFail = Tex("levelFail", 512, 512);
		gamePlay.gamePause = Tex("gamePause", 512, 512);
		gamePlay.texLevel1 = Tex("texLevel1");
		// The music plays from a child's own AudioSource, kept apart from the manager's.
		gamePlay.music = Make("Music", At(0, 0, 0), manager.transform).AddComponent<AudioSource>();
		// These are the same component instances that sit on Player, not copies.
		gamePlay.fpsController = look;
		gamePlay.fpsInputController = fire;
		gamePlay.gunHandle = zoom;

		AudioEffects effects = manager.AddComponent<AudioEffects>();
		effects.clip1 = Sound("clip1", 20);
		effects.music = Sound("music", 60);
		manager.AddComponent<CaptureScreenShots>();
		manager.AddComponent<FollowEnemy>().tex = Tex("headMarker");
		manager.AddComponent<MissionStatements>();

		HeadShotDisplay blood = Make("GUIManager", At(0, 0, 0)).AddComponent<HeadShotDisplay>();
		// Index 0 is bloodRight, 1 bloodLeft, 2 bloodMiddle.
		blood.bloodTextures = new[] { Tex("bloodRight", 512, 512), Tex("bloodLeft", 512, 512), Tex("bloodMiddle", 512, 512) };

		// The world: ground, six lights (one flickers them all), and props that hand their children on.
		Make("Ground", At(0, -1000, 0), null, "Terrain").AddComponent<Collider>().radius = 1000;
		// x is i * 5 - 17, so the lights stand at -12, -7, -2, 3, 8 and 13.
		for (int i = 1; i <= 6; i++)
			Make("Light" + i, At(i * 5 - 17, 6, 10), null, "Light").AddComponent<Light>();
		// Find works during building because Light1 is already in the scene and active.
		GameObject.Find("Light1").AddComponent<Flickering>();
		GameObject props = Make("Props", At(0, 0, 12));
		// Debris sits at world (2, 0, 12) and its crates at (2, 0, 13) and (3, 0, 13).
		GameObject debris = Make("Debris", At(2, 0, 0), props.transform);
		Make("Crate1", At(0, 0, 1), debris.transform);
		Make("Crate2", At(1, 0, 1), debris.transform);
		debris.AddComponent<DetachChildrenAndDestroy>();
	}

	/// <summary>An enemy as the level holds it: activated toward destination, or left for a spawner when null.</summary>
	static GameObject Enemy(string name, Vector3 position, MarineTroopHitDownToRun.Enemies type, Vector3? destination, Transform[] points, GameObject bullet, GameObject flame, GameObject deadBody)
	{
		// Gun.Fire reads the hit collider's tag. The body collider sits on this root, so a body
		// hit matches Enemy.
		GameObject enemy = Make(name, position, null, "Enemy");
		// Turned 180 degrees about y, so the enemy faces -z, toward the player near the origin.
		enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
		enemy.AddComponent<Collider>().radius = 0.8f;
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<Animation>();
		// Made after the turn, so the local (0, 0.3, 0.5) lands half a unit toward the player. For
		// Mafia at (0, 1, 20), the muzzle is at (0, 1.3, 19.5).
		GameObject muzzle = Make("Muzzle", At(0, 0.3f, 0.5f), enemy.transform);

		MarineTroopHitDownToRun troop = enemy.AddComponent<MarineTroopHitDownToRun>();
		// Disabled, so Host sends it neither Start nor Update until ActivationCodeHitDown enables
		// it on arrival.
		troop.enabled = false;
		troop.enemyType = type;
		troop.model = enemy.transform;
		troop.runAnimation = Anim("run");
		troop.ReloadAnim = Anim("reload");
		troop.moveAnim = Anim("move");
		troop.attackAnim = Anim("attack");
		troop.idleAnim = Anim("idle");
		troop.takeCoverAnim = Anim("takeCover");
		troop.flame = flame;
		troop.flamePos = muzzle.transform;
		troop.terroristPoints = troop.bossPoints = points;

		StatusSniper status = enemy.AddComponent<StatusSniper>();
		status.deadbody = new[] { deadBody };
		status.headCubePath = HeadPath;
		status.bodyShotCash = 10;

		BulletFireScript gun = enemy.AddComponent<BulletFireScript>();
		gun.bullet = bullet;
		gun.bulletPosition = muzzle;
		gun.bulletSpeed = 50;
		gun.bulletLifeTime = 2;
		gun.playerDamage = 5;

		ActivationCodeHitDown activation = enemy.AddComponent<ActivationCodeHitDown>();
		// Only an enemy with a destination runs to it; the boss keeps false.
		activation.activate = destination != null;
		// The destination is a root object named after the enemy, such as MafiaDestination, at
		// that world position.
		if (destination != null)
			activation.destinationPoint = Make(name + "Destination", destination.Value).transform;

		Transform bone = enemy.transform;
		// Each part becomes a child of the one before, eight levels deep, all at local zero.
		foreach (string part in HeadPath.Split('/'))
			bone = Make(part, At(0, 0, 0), bone).transform;
		// Only headCube is raised: for Mafia it ends at world (0, 1.9, 20).
		bone.localPosition = At(0, 0.9f, 0);
		bone.localScale = At(0.9f, 0.9f, 0.9f);
		// Gun.Fire treats a hit on this tag as a headshot and reaches StatusSniper through
		// transform.root, which is the enemy.
		bone.gameObject.tag = "head";
		bone.gameObject.AddComponent<Collider>().radius = 0.25f;
		bone.gameObject.AddComponent<Renderer>().enabled = false;

		// Level looks up the name HealthBar to rename the boss's bar.
		GameObject bar = Make("HealthBar", At(0, 1.5f, 0), enemy.transform);
		bar.AddComponent<Renderer>();
		bar.AddComponent<HealthBarScript>();
		Health health = enemy.AddComponent<Health>();
		health.target = enemy;
		health.clockFG = Tex("enemyHealthFG", 128, 16);
		health.clockBG = Tex("enemyHealthBG", 128, 16);
		return enemy;
	}
}
