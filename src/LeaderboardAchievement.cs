/*
 * Reports Google Play Games achievements and leaderboard scores from values kept in PlayerPrefs,
 * and draws two buttons that open the achievements and leaderboard screens. Start activates the
 * Play Games platform, tries sign-in only on the first launch, arms a one-time score post and
 * finds the MenuScript on "Main Camera". OnGUI does its work only while every MenuScript panel
 * flag is false. When the user is signed in, it reports each achievement whose threshold is met,
 * with a PlayerPrefs marker so it is reported once, and posts five scores once after each Start.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class LeaderboardAchievement : MonoBehaviour 
{

	/// <summary>
	/// Indexes 0 to 9 are read for Level4, 5, 7, 8, 9, 10, 11, 12, 13 and 15 in that order, so the
	/// array needs at least ten entries before those checks run.
	/// </summary>
	public string[] levelAchievementID;

	public string headshots50AID;
	
	public string headshots100AID;
	
	public string kills100AID;
	
	public string gold100barsAID;
	
	public string totalCash20000AID;
	
	public string currentCash5000AID;
	
	public string healthpacks100AID;
	
	public string bullets1000AID;
	
	public string allHeadshotsAID;


	public string MasterAssassinLID;

	public string GoldMaxLID;
	
	public string LevelsClearedMaxLID;
	
	public string TotalKillsLID;
	
	public string HeadShotsLID;

	/// <summary>
	/// OnGUI reads this every call, so Start must have found a MenuScript on the object named "Main
	/// Camera".
	/// </summary>
	private MenuScript menuScript;

	/// <summary>
	/// The two buttons use customStyles[1] and [2], so the skin needs at least three custom styles.
	/// </summary>
	public GUISkin leaderguiSkin;

	void Start () 
	{
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.DebugLogEnabled = true;

		// GetInt returns 0 for a missing key, so automatic sign-in is tried only on the first
		// launch. The marker is set whatever the sign-in result is; after that, sign-in comes from
		// the buttons.
		if (PlayerPrefs.GetInt("OnceOnly") == 0) 
		{
			Social.localUser.Authenticate((bool success) => {
			});
			PlayerPrefs.SetInt("OnceOnly", 1);
		}

		// Re-armed on every Start, so OnGUI posts scores again once per load after the user is
		// authenticated.
		PlayerPrefs.SetInt("PostScore", 1);

		menuScript = GameObject.Find("Main Camera").GetComponent<MenuScript>();
	}

	void OnGUI () 
	{

		if(!menuScript.isExit && !menuScript.isMission1 && !menuScript.isMission2 && !menuScript.isMission3 && !menuScript.ishelp && !menuScript.isSettings && !menuScript.isEnergyRefill && !menuScript.isStore) 
		{


			if(Social.localUser.authenticated)
			{
						// LevelAchievements works as a counter. Each block needs its level value
						// to be 2 and the counter to be at most its index, then sets the counter
						// to index+1. Example: with the counter at 0 and Level4 and Level5 both at
						// 2, the first block sets 1 and the second sees 1 <= 1 and sets 2, all in
						// one call. The counter advances whether or not the report succeeds.
						if(PlayerPrefs.GetInt("Level4") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 0)
						{
							Social.ReportProgress(levelAchievementID[0], 100.0f, (bool success) => {});

							PlayerPrefs.SetInt("LevelAchievements", 1);
						}  
						if(PlayerPrefs.GetInt("Level5") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 1)
						{
							Social.ReportProgress(levelAchievementID[1], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 2);
						}
						if(PlayerPrefs.GetInt("Level7") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 2)
						{
							Social.ReportProgress(levelAchievementID[2], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 3);
						}
						if(PlayerPrefs.GetInt("Level8") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 3)
						{
							Social.ReportProgress(levelAchievementID[3], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 4);
						}
						if(PlayerPrefs.GetInt("Level9") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 4)
						{
							Social.ReportProgress(levelAchievementID[4], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 5);
						}
						if(PlayerPrefs.GetInt("Level10") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 5)
						{
							Social.ReportProgress(levelAchievementID[5], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 6);
						}
						if(PlayerPrefs.GetInt("Level11") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 6)
						{
							Social.ReportProgress(levelAchievementID[6], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 7);
						}
						if(PlayerPrefs.GetInt("Level12") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 7)
						{
							Social.ReportProgress(levelAchievementID[7], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 8);
						}
						if(PlayerPrefs.GetInt("Level13") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 8)
						{
							Social.ReportProgress(levelAchievementID[8], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 9);
						}
						if(PlayerPrefs.GetInt("Level15") == 2 && PlayerPrefs.GetInt("LevelAchievements") <= 9)
						{
							Social.ReportProgress(levelAchievementID[9], 100.0f, (bool success) => {});
							PlayerPrefs.SetInt("LevelAchievements", 10);
						}
				
				// GetString returns empty for a missing key, so the "done" marker limits each
				// achievement below to one report. The >= thresholds let it fire on any later
				// value past the mark.
				if(PlayerPrefs.GetInt("HeadShots") >= 50 && PlayerPrefs.GetString("headshot") == string.Empty)
				{
					Social.ReportProgress(headshots50AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("headshot", "done");
				}
				if(PlayerPrefs.GetInt("HeadShots") >= 100 && PlayerPrefs.GetString("headshot100") == string.Empty)
				{
					Social.ReportProgress(headshots100AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("headshot100", "done");
				}
				if(PlayerPrefs.GetInt("TotalKills") >= 100 && PlayerPrefs.GetString("kills100") == string.Empty)
				{
					Social.ReportProgress(kills100AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("kills100", "done");
				}
				if(PlayerPrefs.GetInt("Gold") >= 100 && PlayerPrefs.GetString("goldbar100") == string.Empty)
				{
					Social.ReportProgress(gold100barsAID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("goldbar100", "done");
				}
				if(PlayerPrefs.GetInt("TotalCash") >= 20000 && PlayerPrefs.GetString("totalcash20000") == string.Empty)
				{
					Social.ReportProgress(totalCash20000AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("totalcash20000", "done");
				}
				if(PlayerPrefs.GetInt("Cash") >= 5000 && PlayerPrefs.GetString("cash5000") == string.Empty)
				{
					Social.ReportProgress(currentCash5000AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("cash5000", "done");
				}
				if(PlayerPrefs.GetInt("HealthPacks") >= 100 && PlayerPrefs.GetString("health100") == string.Empty)
				{
					Social.ReportProgress(healthpacks100AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("health100", "done");
				}
				if(PlayerPrefs.GetInt("AmmoPacks") >= 1000 && PlayerPrefs.GetString("ammo1000") == string.Empty)
				{
					Social.ReportProgress(bullets1000AID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("ammo1000", "done");
				}
				// Unlike the thresholds above, this one needs the stored value to be exactly 2.
				if(PlayerPrefs.GetInt("AllheadShots") == 2 && PlayerPrefs.GetString("allhead") == string.Empty)
				{
					Social.ReportProgress(allHeadshotsAID, 100.0f, (bool success) => {});
					PlayerPrefs.SetString("allhead", "done");
				}
			}

			// Sizes scale with the screen. At 1920x1080 the button is 172.8 by 135 pixels at (9.6,
			// 13.5). When signed out, a click tries sign-in and opens the achievements UI only if
			// sign-in succeeds.
			if( GUI.Button ( new Rect(Screen.width*0.005f, Screen.height * 0.0125f, Screen.width * 0.09f, Screen.height * 0.125f), string.Empty , leaderguiSkin.customStyles[1]))
			{
						if(!Social.localUser.authenticated)
						{
							Social.localUser.Authenticate ((bool success) => { if(success) Social.ShowAchievementsUI(); });
							
						}
						else
							Social.ShowAchievementsUI();
			}

			// The flag is cleared before reporting, so these five scores go out once per Start
			// even if a report fails. The TotalCash value is posted to MasterAssassinLID.
			if(PlayerPrefs.GetInt("PostScore") == 1 && Social.localUser.authenticated)
			{
				PlayerPrefs.SetInt("PostScore", 0);
				Social.ReportScore(PlayerPrefs.GetInt("TotalCash"), MasterAssassinLID, (bool success) => {});
				Social.ReportScore(PlayerPrefs.GetInt("Gold"), GoldMaxLID, (bool success) => {});
				Social.ReportScore(PlayerPrefs.GetInt("LevelsClearedMax"), LevelsClearedMaxLID, (bool success) => {});
				Social.ReportScore(PlayerPrefs.GetInt("TotalKills"), TotalKillsLID, (bool success) => {});
				Social.ReportScore(PlayerPrefs.GetInt("HeadShots"), HeadShotsLID, (bool success) => {});
			}

			// The x of 0.11 places this button just right of the first one, which ends at 0.095 of
			// the width.
			if( GUI.Button ( new Rect(Screen.width* 0.11f, Screen.height * 0.0125f, Screen.width * 0.09f, Screen.height * 0.125f), string.Empty , leaderguiSkin.customStyles[2]))
			{
						if(!Social.localUser.authenticated)
						{
							Social.localUser.Authenticate ((bool success) => { if(success) Social.ShowLeaderboardUI(); });
						}
						else
							Social.ShowLeaderboardUI();
			}


		}
	}

}
