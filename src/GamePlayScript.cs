/*
 * Runs one level's HUD, pause and end-of-level menus. Start works out HUD sizes and positions from
 * the screen size and the inspector factors, starts loading an interstitial ad and starts the
 * intro clip on the "CameraShifter" audio source. Update counts the timer down, copies health into
 * GamePlay.playerHealth, handles Escape and switches to game over when health or time runs out.
 * OnGUI draws one state per call, checked in this order: pause dialog, quit prompt, mission fail,
 * level clear, otherwise the live HUD. Progress, cash, ammo and settings are kept in PlayerPrefs
 * keys.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {

	public GUISkin pauseMenuSkin;
	/// <summary>
	/// Full health is 1000: health packs cap at 1000, and healthDivider scales the bar by
	/// health*0.001, so 1000 fills the full bar width.
	/// </summary>
	public int PlayerHealth = 1000;
	/// <summary>
	/// Seconds left in the level. At 300, Start formats it as "5:0" because Start does no zero
	/// padding; Update replaces it with a padded string on its first unpaused frame.
	/// </summary>
	public float LevelTimer = 300;
	public Texture playerHealthBar, playerHealthBackground, pauseButton, timeTexture, HealthPacks, QuitBackground, MissionFail, LevelClear, PauseBackground, AmmoTex, buttonbg, OnButton, OffButton, cashTex;
	
	/// <summary>
	/// The pause background's size is screen dimension * multiplier * texture pixel size.
	/// </summary>
	public float pauseTexWidthMul, pauseTexHeightMul;
	private float pauseTexWidth, pauseTexHeight;
	private float pauseTexWidthPos, pauseTexHeightPos;
	
	public float pauseElementsWidthMul;
	public float pauseElementsHeightMul;
	public float leftPositionOffset;
	public float topPositionOffset;
	public float pauseButtonWidthFactor;
	public float pauseButtonHeightFactor;
	public float timerWidthFactor;
	public float healthBGWidthFactor;
	public float healthBarWidthFactor;
	public float healthBarHeightFactor;
	public float pauseTimeWidthSpacing;
	public float timerHealthSpacing;
	public float healthBarSpacing;
	public float objectiveTexWidthMul;
	public float objectiveTexHeightMul;
	public float resumeTexWidthMul;
	public float resumeTexHeightMul;
	
	/// <summary>
	/// Worked out only in Start, so a screen size change after Start does not move the HUD.
	/// </summary>
	private float pauseStartWidthPosition, pauseStartHeightPosition, pauseButtonWidth, pauseButtonHeight, timerWidth, timerHeight, healthBGWidth, healthBGHeight, healthBarWidth, healthBarHeight;
	
	private float leftTimerOffset;
	private float leftHealthBGOffset;
	private float leftHealthBarOffset, topHealthBarOffset;

	private float soundTexWidth, soundTexHeight, soundTexWidthPos, soundTexHeightPos;
	private float sensitivityTexWidth, sensitivityTexHeight, sensitivityTexWidthPos, sensitivityTexHeightPos;
	private float musicTexWidth, musicTexHeight, musicTexWidthPos, musicTexHeightPos;
	private float pauseOptionsHeightPos;
	private float soundOptionOneWidthPos, soundOptionTwoWidthPos;
	private float sensitivityOptionOneWidthPos, sensitivityOptionTwoWidthPos, sensitivityOptionThreeWidthPos;
	private float musicOptionOneWidthPos, musicOptionTwoWidthPos;
	private float onTexWidth, onTexHeight, offTexWidth, offTexHeight, lowTexWidth, medTexWidth, highTexWidth;
	
	private float objectiveWidthPos, objectiveHeightPos, objectiveWidth, objectiveHeight;
	
	private float resumeTexWidthPos, resumeTexHeightPos, resumeTexWidth, resumeTexHeight;
	
	private float quitYesTexWidth, quitYesTexHeight, quitYesTexWidthPos, quitYesTexHeightPos;
	private float quitNoTexWidth, quitNoTexHeight, quitNoTexWidthPos;
	private float healthPackWidth, healthPackHeight, healthPackWidthPos, healthPackHeightPos;
	private float healthIndicatorWidthPos, healthIndicatorHeightPos, TimerIndicatorWidthPos, TimerIndicatorHeightPos;
	
	private float reloadTexWidthPos, reloadTexHeightPos, reloadTexWidth, reloadTexHeight;
	
	/// <summary>
	/// isPause stops the countdown and hides the no-ammo warning. isPauseDialogue picks the pause
	/// panel. isQuit shows the quit prompt in its place. isGameOver is set when health or time
	/// reaches zero.
	/// </summary>
	public bool isPause;
	public bool isPauseDialogue;
	public bool isQuit;
	public bool isGameOver;
	
	public AudioClip getReady;
	public AudioClip backgroundMusic;
	
	/// <summary>
	/// Health added per pack, capped at 1000. For example, 400 becomes 733, and 800 becomes 1000.
	/// </summary>
	int healthPackHealth = 333;
	string timeString;
	GameObject cameraShifter;
	
	/// <summary>
	/// Makes the switch from the intro clip to looping background music happen only once.
	/// </summary>
	bool alreadyPlayed;

	// Do I need to show "Level Clear"?
	public bool isLevelClear;
	
	float zoomvalue;
	Gun gun;
	
	private bool useHealthPack;
	bool displayHealth;
	GameObject FirstPerson;
	
	// InterstitialAd
	GoogleMobileAds.Api.InterstitialAd interstitial;
	/// <summary>
	/// ADFlag allows one interstitial on the fail or clear screen. pauseAD allows one from the
	/// pause dialog. Neither is reset after Start, so each shows at most once per scene load.
	/// </summary>
	bool ADFlag;
	bool pauseAD;
	
	// Cash
	public int cashPerKill;
	
	/// <summary>
	/// Shared by the fail and clear counters, so only the first of LevelsFailedMax or
	/// LevelsClearedMax is incremented, even though Update and OnGUI run every frame.
	/// </summary>
	bool onceOnly;
	public bool showCashOnKill;

	/// <summary>
	/// True while no Blinking call is queued; OnGUI clears it when it queues one, so only one
	/// Invoke is pending at a time.
	/// </summary>
	bool blinking;

	/// <summary>
	/// Builds an ad request and starts loading it. OnGUI checks IsLoaded before showing, so an ad
	/// that has not finished loading is skipped on that call and tried again on the next.
	/// </summary>
	void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		
		interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial.LoadAd (request);
	}
	// Use this for initialization
	void Start () {
		// Resets the head-shot counter at the start of each level.
		PlayerPrefs.SetInt("AllheadShots", 0);
		ADFlag = false;
		pauseAD = false;
		RequestInterstitial();
		
		// Looked up once. OnGUI reads gun on every call, and the HUD reads FirstPerson.
		gun = FindObjectOfType(typeof(Gun)) as Gun;
		FirstPerson = GameObject.Find("Player");
		
		// Dynamic Location for the GUI
		pauseStartWidthPosition =  Screen.width * leftPositionOffset;
		pauseStartHeightPosition = Screen.height * topPositionOffset;
		
		pauseButtonWidth = pauseButton.width * Screen.width * pauseButtonWidthFactor;
		pauseButtonHeight = pauseButton.height * Screen.height * pauseButtonHeightFactor;
		
		leftTimerOffset = (pauseStartWidthPosition + pauseButtonWidth) * pauseTimeWidthSpacing;
		
		timerWidth = timeTexture.width * Screen.width * timerWidthFactor;
		timerHeight = timeTexture.height * Screen.height * pauseButtonHeightFactor;
		
		leftHealthBGOffset = (leftTimerOffset + timerWidth) * timerHealthSpacing;
		
		healthBGWidth = playerHealthBackground.width * Screen.width * healthBGWidthFactor;
		healthBGHeight = playerHealthBackground.height * Screen.height * pauseButtonHeightFactor;
		
		leftHealthBarOffset = (leftHealthBGOffset + healthBGWidth) * healthBarSpacing;
		topHealthBarOffset = (pauseStartHeightPosition + healthBGHeight) * healthBarHeightFactor;
		healthBarHeight = playerHealthBar.height * Screen.height * pauseButtonHeightFactor;
		
		pauseTexWidth = Screen.width * pauseTexWidthMul *PauseBackground.width;
		pauseTexHeight = Screen.height * pauseTexHeightMul * PauseBackground.height;
		
		pauseTexWidthPos = Screen.width * 0.5f - pauseTexWidth/2.0f;
		pauseTexHeightPos = Screen.height * 0.5f - pauseTexHeight/2.0f;
		
		soundTexWidthPos = pauseTexWidthPos + pauseTexWidth/10f - soundTexWidth/2f;
		soundTexHeightPos = pauseTexHeightPos + pauseTexHeight/4f;
		sensitivityTexWidthPos = pauseTexWidthPos + pauseTexWidth/2f - sensitivityTexWidth/2f;
		sensitivityTexHeightPos = pauseTexHeightPos + pauseTexHeight/4f;
		musicTexWidthPos = pauseTexWidthPos + pauseTexWidth*0.9f - musicTexWidth;
		musicTexHeightPos = pauseTexHeightPos + pauseTexHeight/4f;
		
		pauseOptionsHeightPos = soundTexHeightPos + soundTexHeight*1.5f;
		
		soundOptionOneWidthPos = soundTexWidthPos + onTexWidth/3f;
		soundOptionTwoWidthPos = soundOptionOneWidthPos + soundTexWidth - offTexWidth;
		
		sensitivityOptionOneWidthPos = sensitivityTexWidthPos + lowTexWidth/3f;
		sensitivityOptionTwoWidthPos = sensitivityOptionOneWidthPos + lowTexWidth*1.5f;
		sensitivityOptionThreeWidthPos = sensitivityOptionTwoWidthPos + medTexWidth*1.5f;
		
		musicOptionOneWidthPos = musicTexWidthPos + onTexWidth/3f;
		musicOptionTwoWidthPos = musicOptionOneWidthPos + offTexWidth*1.5f;
		
		objectiveHeightPos = pauseTexHeightPos + 2f*pauseTexHeight/3f;
		objectiveWidthPos = pauseTexWidthPos + pauseTexWidth/20f;
		
		resumeTexWidthPos = pauseTexWidthPos + 4f*pauseTexWidth/5f - resumeTexWidth/2f;
		resumeTexHeightPos = pauseTexHeightPos + 9f*pauseTexHeight/10f - resumeTexHeight/2f;
		
		quitYesTexWidthPos = pauseTexWidthPos + 4f*pauseTexWidth/5f - quitYesTexWidth/2f;
		quitYesTexHeightPos = pauseTexHeightPos + 4f*pauseTexHeight/5f - quitNoTexHeight/2f;
		quitNoTexWidthPos = pauseTexWidthPos + pauseTexWidth/10f;
		
		// The health pack button shares the pause button's left offset and sits 1.5 pause-button
		// heights below its top.
		healthPackWidth = Screen.width * HealthPacks.width * pauseElementsWidthMul;
		healthPackHeight = Screen.height * HealthPacks.height * pauseElementsHeightMul;
		healthPackWidthPos = Screen.width * leftPositionOffset;
		healthPackHeightPos = pauseStartHeightPosition + pauseButtonHeight*1.5f ;
		// The pack count label is placed 78% across and 22% down the pack icon.
		healthIndicatorWidthPos = healthPackWidthPos + healthPackWidth*0.78f;
		healthIndicatorHeightPos = healthPackHeightPos + healthPackHeight*0.22f;
		TimerIndicatorWidthPos = leftTimerOffset + timerWidth*0.6f;
		TimerIndicatorHeightPos = pauseStartHeightPosition + timerHeight * 0.5f;
		
		reloadTexWidth = Screen.width * pauseElementsWidthMul * AmmoTex.width;
		reloadTexHeight = Screen.height * pauseElementsHeightMul * AmmoTex.height;
		// The ammo panel is right-aligned: its x is the screen width minus its own width.
		reloadTexWidthPos = Screen.width - reloadTexWidth;

		// The slider thumb and two font sizes grow with screen width. For example, a width of 1000
		// gives style 0 a font size of 25 and style 4 a size of 30.
		pauseMenuSkin.verticalSliderThumb.fixedWidth = Screen.width * 0.001f*73/2;
		pauseMenuSkin.verticalSliderThumb.fixedHeight = Screen.width * 0.0017f*31f/2f;
		pauseMenuSkin.customStyles[0].fontSize = Mathf.FloorToInt(Screen.width*0.001f*25f);
		pauseMenuSkin.customStyles[4].fontSize = Mathf.FloorToInt(Screen.width*0.001f*30f);

		timeString = ((Mathf.FloorToInt(LevelTimer) / 60).ToString() + ":" + (Mathf.FloorToInt(LevelTimer) % 60).ToString());
		
		// Render My Music
		cameraShifter = GameObject.Find("CameraShifter");
		// Music pref 0 keeps the source paused. Otherwise the getReady clip plays, and Update
		// swaps in looping background music on the first attack.
		if(PlayerPrefs.GetInt("Music") == 0)
			cameraShifter.audio.Pause();
		else
		{
			cameraShifter.audio.clip = getReady;
			cameraShifter.audio.Play();
		}
		
		blinking = true;
		
		onceOnly = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies health into the static field every frame.
		GamePlay.playerHealth = PlayerHealth;
		
		// Runs only while music is on, after the first attack, and once because of alreadyPlayed.
		if(!alreadyPlayed && FPSInputController.attack && PlayerPrefs.GetInt("Music") == 1)
		{
			cameraShifter.audio.clip = backgroundMusic;
			cameraShifter.audio.Play();
			cameraShifter.audio.loop = true;
			alreadyPlayed = true;
		}
		// Countdown
		if(!isPause)
		{
			LevelTimer -= Time.deltaTime;
			// Float remainder check: seconds under 10 get a leading zero. For example, 125.4 gives
			// 5.4, so the text is "2:05"; 130.2 gives 10.2, so "2:10".
			if((LevelTimer % 60) < 10)
			{
				timeString = ((Mathf.FloorToInt(LevelTimer) / 60).ToString() + ":0" + (Mathf.FloorToInt(LevelTimer) % 60).ToString());
			}
			else
				timeString = ((Mathf.FloorToInt(LevelTimer) / 60).ToString() + ":" + (Mathf.FloorToInt(LevelTimer) % 60).ToString());
		}
		
		// At 400 or less, useHealthPack puts the pack button into flashing mode: displayButton
		// toggles displayHealth, and OnGUI switches between a visible and a blank button.
		// BreathingSound is called on every such frame.
		if(PlayerHealth <= 400)
		{
			useHealthPack = true;
			cameraShifter.GetComponent<HeadShot>().BreathingSound();
			displayButton();
		}
		
		// Escape moves through the states: playing opens the pause dialog, the pause dialog opens
		// the quit prompt, and the quit prompt goes back to the pause dialog.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!isPause && !isQuit)
			{
				isPause = true;
				isPauseDialogue = true;
			}
			else if(isPause && !isQuit)
			{
				isQuit = true;
			}
			else if(isPause && isQuit)
			{
				isQuit = false;
			}
		}
		
		// Setting isPause as well stops the countdown; isGameOver selects the fail screen in
		// OnGUI.
		if(PlayerHealth <= 0 || LevelTimer <= 0)
		{
			isPause = true;
			isGameOver = true;
			
			if(!onceOnly)
			{
				PlayerPrefs.SetInt("LevelsFailedMax", PlayerPrefs.GetInt("LevelsFailedMax") + 1);
				onceOnly = true;
			}
		}
		
	}
	
	void OnGUI()
	{
		// Only one branch below runs per call, so the order of the checks decides which screen
		// wins.
		GUI.skin = pauseMenuSkin;
		GUI.depth = 0;
		if(isPauseDialogue && !isQuit)
		{
			// The pause panel uses fixed screen fractions: 80% of the screen, centered.
			GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), PauseBackground);
			// An invisible button sits over the On/Off texture. A click flips the Sound pref,
			// mutes or unmutes the AudioListener and saves at once.
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.535f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), OnButton);
				if(GUI.Button(new Rect(Screen.width * 0.535f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), "", pauseMenuSkin.customStyles[0]))
				{
					PlayerPrefs.SetInt("Sound", 0);
					AudioListener.volume = 0f;
					PlayerPrefs.Save();
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.535f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), OffButton);
				if(GUI.Button(new Rect(Screen.width * 0.535f, Screen.height * 0.335f, Screen.width * 0.07f,Screen.height * 0.07f), "", pauseMenuSkin.customStyles[0]))
				{
					PlayerPrefs.SetInt("Sound", 1);
					AudioListener.volume = 1f;
					PlayerPrefs.Save();
				}
			}
			
			// Toggles the Music pref and pauses or resumes the CameraShifter source without
			// changing its clip.
			if(PlayerPrefs.GetInt("Music") == 1)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.312f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), OnButton);
				if(GUI.Button(new Rect(Screen.width * 0.312f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), "", pauseMenuSkin.customStyles[0]))
				{
					PlayerPrefs.SetInt("Music", 0);
					pauseBackgroundMusic();
					PlayerPrefs.Save();
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.312f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), OffButton);
				if(GUI.Button(new Rect(Screen.width * 0.312f, Screen.height * 0.335f, Screen.width * 0.07f, Screen.height * 0.07f), "", pauseMenuSkin.customStyles[0]))
				{
					PlayerPrefs.SetInt("Music", 1);
					playBackgroundMusic();
					PlayerPrefs.Save();
				}
			}
			
			// Sensitivity Settings
			if(PlayerPrefs.GetInt("Sensitivity") == 0)
				GUI.DrawTexture(new Rect(Screen.width*0.175f, Screen.height*0.595f, Screen.width*0.05f, Screen.height*0.05f), buttonbg);
			else if(PlayerPrefs.GetInt("Sensitivity") == 1)
				GUI.DrawTexture(new Rect(Screen.width*0.365f, Screen.height*0.595f, Screen.width*0.05f, Screen.height*0.05f), buttonbg);
			else
				GUI.DrawTexture(new Rect(Screen.width*0.56f, Screen.height*0.595f, Screen.width*0.05f, Screen.height*0.05f), buttonbg);
				
			// Low
			if(GUI.Button(new Rect(Screen.width * 0.175f, Screen.height * 0.595f, Screen.width * 0.05f, Screen.height * 0.05f), "", pauseMenuSkin.customStyles[0]))
			{
				PlayerPrefs.SetInt("Sensitivity", 0);
			}
			// Med
			if(GUI.Button(new Rect(Screen.width * 0.365f, Screen.height * 0.595f, Screen.width * 0.05f, Screen.height * 0.05f), "", pauseMenuSkin.customStyles[0]))
			{
				PlayerPrefs.SetInt("Sensitivity", 1);
			}
			
			// High
			if(GUI.Button(new Rect(Screen.width * 0.56f, Screen.height * 0.595f, Screen.width * 0.05f, Screen.height * 0.05f), "", pauseMenuSkin.customStyles[0]))
			{
				PlayerPrefs.SetInt("Sensitivity", 2);
			}
	
			// Resume
			if(GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.65f, Screen.width * 0.18f, Screen.height * 0.09f), "", pauseMenuSkin.customStyles[1]))
			{
				isPause = false;
				isPauseDialogue = false;
			}
			
			// Shown only once the ad has loaded and only once while pauseAD stays set.
			if(!pauseAD && interstitial.IsLoaded())
			{
				interstitial.Show();
				pauseAD = true;
			}
		}
		else if(isQuit)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f), QuitBackground);
			
			// Yes
			if(GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "", pauseMenuSkin.customStyles[2]))
			{
				// Yes returns the rounds left in the clip to AmmoPacks before loading scene 0, so
				// they are kept. Load then shows a spinner.
				PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks") + gun.Clip);
				Application.LoadLevel(0);
				Load();	
			}
			
			// No
			if(GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "", pauseMenuSkin.customStyles[3]))
			{
				isQuit = false;
			}
		}
		else if(isGameOver)
		{
			// The fail screen shows the interstitial once, when it is loaded.
			if(!ADFlag && interstitial.IsLoaded())
			{
				interstitial.Show();
				ADFlag = true;
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f), MissionFail);
			
			// Retry
			if(GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "", pauseMenuSkin.customStyles[2]))
			{
				PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks") + gun.Clip);
				// AdIndicator counts each exit from an end-of-level screen.
				PlayerPrefs.SetInt("AdIndicator", PlayerPrefs.GetInt("AdIndicator") + 1);
				Application.LoadLevel(Application.loadedLevel);
				Load();	
			}
			
			// Quit
			if(GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "", pauseMenuSkin.customStyles[3]))
			{
				PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks") + gun.Clip);
				PlayerPrefs.SetInt("AdIndicator", PlayerPrefs.GetInt("AdIndicator") + 1);
				Application.LoadLevel(0);
				Load();	
			}
		}
		else if(isLevelClear)
		{
			
			// CashPack and Levels
			if(!onceOnly)
			{
				PlayerPrefs.SetInt("LevelsClearedMax", PlayerPrefs.GetInt("LevelsClearedMax") + 1);
				onceOnly = true;
			}
			
			if(!ADFlag && interstitial.IsLoaded())
			{
				interstitial.Show();
				ADFlag = true;
			}
			
			// Level keys use 2 for cleared and 1 for unlocked. These writes repeat each frame but
			// set the same values.
			PlayerPrefs.SetInt("Level" + Application.loadedLevel.ToString(), 2);
			
			// Other scenes unlock the next scene index unless it is already cleared; for example,
			// clearing scene 5 sets Level5=2 and Level6=1. Scenes 1 and 2 instead unlock Level4,
			// and only once both are cleared.
			if(Application.loadedLevel != 1 && Application.loadedLevel != 2)
			{
				if(PlayerPrefs.GetInt ("Level" + (Application.loadedLevel + 1).ToString ()) != 2)
				{
					PlayerPrefs.SetInt ("Level" + (Application.loadedLevel + 1).ToString (), 1);
				}
			}
			else if(PlayerPrefs.GetInt ("Level1") == 2 && PlayerPrefs.GetInt ("Level2") == 2 && PlayerPrefs.GetInt ("Level4") != 2)
			{
				PlayerPrefs.SetInt ("Level4", 1);
			}
			
			GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f), LevelClear);
			
			// Replay
			if(GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "", pauseMenuSkin.customStyles[2]))
			{
				PlayerPrefs.SetInt("AdIndicator", PlayerPrefs.GetInt("AdIndicator") + 1);
				PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks") + gun.Clip);
				// Cash reward is 50 + 10 * scene index; for example, scene 3 adds 80 to both Cash
				// and TotalCash. Replay and Quit pay the same.
				PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 50 + Application.loadedLevel*10);
				PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 50 + Application.loadedLevel*10);
				Application.LoadLevel(Application.loadedLevel);
				Load();	
			}
			
			// Quit
			if(GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "", pauseMenuSkin.customStyles[3]))
			{
				PlayerPrefs.SetInt("AdIndicator", PlayerPrefs.GetInt("AdIndicator") + 1);
				PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 50 + Application.loadedLevel*10);
				PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 50 + Application.loadedLevel*10);
				PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks") + gun.Clip);
				Application.LoadLevel(0);
				Load();	
			}
		}
		else
		{
			// PAUSE
			if(GUI.Button(new Rect(pauseStartWidthPosition, pauseStartHeightPosition, pauseButtonWidth, pauseButtonHeight), pauseButton, pauseMenuSkin.customStyles[0]))
			{
				//Trigger Pause Menu
				isPause = true;
				isPauseDialogue = true;
			}
			
			// Show Cash
			if(showCashOnKill)
			{
				// Invoke is queued on every call while this shows. showFalse cancels the rest when
				// the first one fires, so the cash label lasts about one second.
				Invoke("showFalse", 1.0f);
				GUI.Label(new Rect(Screen.width*0.45f, Screen.height*0.4f, Screen.width*0.1f, Screen.height*0.1f), "$"+cashPerKill, pauseMenuSkin.customStyles[4]);
				GUI.DrawTexture(new Rect(Screen.width*0.53f, Screen.height*0.43f, Screen.width*0.05f, Screen.height*0.05f), cashTex);
			}
			
			// Health
			if(!useHealthPack)
			{
				// The H key counts only during the Repaint event, because OnGUI runs several times
				// per frame and GetKeyDown stays true for the whole frame.
				if(GUI.Button(new Rect(healthPackWidthPos, healthPackHeightPos, healthPackWidth, healthPackHeight), HealthPacks, pauseMenuSkin.customStyles[0]) || (Input.GetKeyDown(KeyCode.H) && Event.current.type == EventType.Repaint))
				{
					useHealthPack = false;
					// A pack is used only when at least one remains and health is below 1000, so
					// tapping at full health keeps the pack.
					if(PlayerPrefs.GetInt("HealthPacks") > 0)
					{
						pauseMenuSkin.customStyles[0].fontSize = Mathf.FloorToInt(Screen.width*0.001f*25f);
						if(PlayerHealth < 1000)
						{
							PlayerPrefs.SetInt("HealthPacks", PlayerPrefs.GetInt("HealthPacks") - 1);
							PlayerPrefs.SetInt("HealthUsed", PlayerPrefs.GetInt("HealthUsed") + 1);
							if(PlayerHealth + healthPackHealth > 1000)
							{
								PlayerHealth = 1000;
							}
							else
							{
								PlayerHealth += healthPackHealth;
							}
						}
					}
				}
				
				GUI.Label(new Rect(healthIndicatorWidthPos, healthIndicatorHeightPos, 1, 1), PlayerPrefs.GetInt("HealthPacks").ToString(), pauseMenuSkin.customStyles[0]);
			}
			else if(displayHealth)
			{
				if(GUI.Button(new Rect(healthPackWidthPos, healthPackHeightPos, healthPackWidth, healthPackHeight), HealthPacks, pauseMenuSkin.customStyles[0]))
				{
					useHealthPack = false;
					if(PlayerPrefs.GetInt("HealthPacks") > 0)
					{
						pauseMenuSkin.customStyles[0].fontSize = Mathf.FloorToInt(Screen.width*0.001f*25f);
						if(PlayerHealth < 1000)
						{
							PlayerPrefs.SetInt("HealthPacks", PlayerPrefs.GetInt("HealthPacks") - 1);
							PlayerPrefs.SetInt("HealthUsed", PlayerPrefs.GetInt("HealthUsed") + 1);
							if(PlayerHealth + healthPackHealth > 1000)
							{
								PlayerHealth = 1000;
							}
							else
							{
								PlayerHealth += healthPackHealth;
							}
						}
					}
				}
				
				GUI.Label(new Rect(healthIndicatorWidthPos, healthIndicatorHeightPos, 1, 1), PlayerPrefs.GetInt("HealthPacks").ToString(), pauseMenuSkin.customStyles[0]);
			}
			else
			{
				if(GUI.Button(new Rect(healthPackWidthPos, healthPackHeightPos, healthPackWidth, healthPackHeight), "", pauseMenuSkin.customStyles[0]))
				{
					// The blank button still uses a pack, so the flashing-hidden state does not
					// block healing.
					useHealthPack = false;
					if(PlayerPrefs.GetInt("HealthPacks") > 0)
					{
						pauseMenuSkin.customStyles[0].fontSize = Mathf.FloorToInt(Screen.width*0.001f*25f);
						if(PlayerHealth < 1000)
						{
							PlayerPrefs.SetInt("HealthPacks", PlayerPrefs.GetInt("HealthPacks") - 1);
							PlayerPrefs.SetInt("HealthUsed", PlayerPrefs.GetInt("HealthUsed") + 1);
							if(PlayerHealth + healthPackHealth > 1000)
							{
								PlayerHealth = 1000;
							}
							else
							{
								PlayerHealth += healthPackHealth;
							}
						}
					}
				}
			}
			
			// The zoom slider runs from 10 at the top to 0 at the bottom and is cut into four zoom
			// levels. For example, 6 falls in [5, 7.5) and selects level 2.
			if(FirstPerson.activeInHierarchy && gun.Zooming)
			{
				zoomvalue = GUI.VerticalSlider(new Rect(healthPackWidthPos + healthPackWidth*0.25f, healthPackHeightPos + healthPackHeight * 1.2f, Screen.width * 0.05f, Screen.height * 0.4f), zoomvalue, 10.0f, 0.0f);
				
				if(zoomvalue >= 7.5f)
					gun.ZoomDeltaOverride(3);
				else if(zoomvalue >= 5f)
					gun.ZoomDeltaOverride(2);
				else if(zoomvalue >= 2.5)
					gun.ZoomDeltaOverride(1);
				else
					gun.ZoomDeltaOverride(0);
			}
			
			GUI.DrawTexture(new Rect(leftTimerOffset, pauseStartHeightPosition, timerWidth, timerHeight), timeTexture);
			GUI.Label(new Rect(TimerIndicatorWidthPos, TimerIndicatorHeightPos, 1, 1), timeString, pauseMenuSkin.customStyles[4]);
			// The bar width comes from healthDivider. The background is drawn after the bar, so it
			// is painted on top of it.
			GUI.DrawTexture(new Rect(leftHealthBarOffset, topHealthBarOffset, healthDivider(PlayerHealth), healthBarHeight), playerHealthBar);
			GUI.DrawTexture(new Rect(leftHealthBGOffset, pauseStartHeightPosition, healthBGWidth, healthBGHeight), playerHealthBackground);
			GUI.DrawTexture(new Rect(reloadTexWidthPos, pauseStartHeightPosition, reloadTexWidth, reloadTexHeight), AmmoTex);
			// Shows rounds in the clip and stored ammo packs as "clip / packs".
			GUI.Label(new Rect(reloadTexWidthPos + reloadTexWidth*0.25f, pauseStartHeightPosition + reloadTexHeight * 0.85f, 1,1), gun.Clip.ToString() + " / " + PlayerPrefs.GetInt("AmmoPacks").ToString(), pauseMenuSkin.customStyles[4]);
		}
		
		// While out of ammo and not paused, Blinking fires every 0.5 s and toggles blink. The
		// label shows when blink is false, giving 0.5 s on and 0.5 s off.
		if(gun.AmmoPack <= 0 && !isPause)
		{
			if(blinking)
			{
				Invoke("Blinking", 0.5f);
				blinking = false;
			}
			
			if(!blink)
				GUI.Label(new Rect(Screen.width*0.825f, Screen.height*0.125f, 1, 1), "NO AMMO", pauseMenuSkin.customStyles[0]);
		}
	}
	
	/// <summary>
	/// Flips displayHealth every 30 frames; at 60 fps the button changes twice a second.
	/// </summary>
	bool displayButton()
	{
		if(Time.frameCount % 30 == 0)
		{
			displayHealth = !displayHealth;
		}
		
		return displayHealth;
	}
	
	/// <summary>
	/// Full width is bar texture width * screen width * factor, scaled by health/1000. For example,
	/// health 500 gives half the full width, and health 0 gives zero width.
	/// </summary>
	float healthDivider(int currentHealth)
	{
		return playerHealthBar.width * Screen.width * ((currentHealth*0.001f) * healthBarWidthFactor);
	}
	
	void playBackgroundMusic()
	{
		cameraShifter.audio.Play();
	}
	void pauseBackgroundMusic()
	{
		cameraShifter.audio.Pause();
	}
	
	/// <summary>
	/// Runs once per kill display, clearing the amount and cancelling the other Invokes queued by
	/// OnGUI's repeated calls.
	/// </summary>
	void showFalse()
	{
		showCashOnKill = false;
		cashPerKill = 0;
		CancelInvoke("showFalse");
	}
	bool blink;
	/// <summary>
	/// Re-arms the scheduling in OnGUI and toggles the NO AMMO label's visibility.
	/// </summary>
	void Blinking()
	{
		blinking = true;
		blink = !blink;
	}
	
	/// <summary>
	/// Shows a large activity spinner on the handheld device while the requested scene loads.
	/// </summary>
	void Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
}
