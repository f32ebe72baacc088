/*
 * Runs the level menu from PlayerPrefs. Start seeds the starting values once, Update unlocks the
 * next level when the earlier ones are marked 2, and OnGUI draws pack buttons plus a button for
 * each level whose key is above 0. A missing level key reads as 0 (locked), 1 means unlocked, and
 * 2 is the value the unlock chain waits for.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour
{
	// Dialog flags; LeaderboardAchievement draws nothing while one is set.
	public bool isExit, isMission1, isMission2, isMission3, ishelp, isSettings, isEnergyRefill, isStore;

	void Start ()
	{
		// The FirstTime key makes the seeding happen once per PlayerPrefs store: 10 health packs,
		// 100 ammo packs, and levels 1 to 3 unlocked.
		if(!PlayerPrefs.HasKey("FirstTime"))
		{
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("HealthPacks", 10);
			PlayerPrefs.SetInt("AmmoPacks", 100);
			PlayerPrefs.SetInt("Level1", 1);
			PlayerPrefs.SetInt("Level2", 1);
			PlayerPrefs.SetInt("Level3", 1);
		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Level 4 needs all of levels 1 to 3 at 2; after that each level unlocks the next one. The
		// != 2 test keeps a level that is already at 2 from being set back to 1. For example, with
		// Level1 to Level3 at 2 and Level4 missing, this writes Level4 = 1.
		if(PlayerPrefs.GetInt("Level1") == 2 && PlayerPrefs.GetInt("Level2") == 2 && PlayerPrefs.GetInt("Level3") == 2 && PlayerPrefs.GetInt("Level4") != 2)
			PlayerPrefs.SetInt("Level4", 1);
			
		if(PlayerPrefs.GetInt("Level4") == 2 && PlayerPrefs.GetInt("Level5") != 2)
			PlayerPrefs.SetInt("Level5", 1);
		
		if(PlayerPrefs.GetInt("Level5") == 2 && PlayerPrefs.GetInt("Level6") != 2)
			PlayerPrefs.SetInt("Level6", 1);
		
		if(PlayerPrefs.GetInt("Level6") == 2 && PlayerPrefs.GetInt("Level7") != 2)
			PlayerPrefs.SetInt("Level7", 1);
		
		if(PlayerPrefs.GetInt("Level7") == 2 && PlayerPrefs.GetInt("Level8") != 2)
			PlayerPrefs.SetInt("Level8", 1);
		
		if(PlayerPrefs.GetInt("Level8") == 2 && PlayerPrefs.GetInt("Level9") != 2)
			PlayerPrefs.SetInt("Level9", 1);
		
		if(PlayerPrefs.GetInt("Level9") == 2 && PlayerPrefs.GetInt("Level10") != 2)
			PlayerPrefs.SetInt("Level10", 1);
		
		
	}
	
	void OnGUI()
	{
		// Each click adds 2 to the stored count.
		if(GUI.Button(new Rect(Screen.width*0.1f, Screen.height*0.1f, Screen.width*0.2f, Screen.height*0.1f), "Health Packs"))
		{
			PlayerPrefs.SetInt("HealthPacks", PlayerPrefs.GetInt("HealthPacks")+2);
		}
		
		if(GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.1f, Screen.width*0.2f, Screen.height*0.1f), "Ammo"))
		{
			PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks")+2);
		}
	
		// The && short-circuits, so a locked level's button is neither drawn nor clickable. The
		// button loads the scene whose build index equals the level number.
		if(PlayerPrefs.GetInt("Level1") > 0 && GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.2f, Screen.width*0.2f, Screen.height*0.1f), "Level 1"))
		{
			if(PlayerPrefs.GetInt("Level1") > 0)
			{
				Application.LoadLevel(1);	
			}
		}
		
		// Buttons alternate between x at 0.5 and x at 0.25 of the screen width, while y moves down
		// the screen.
		if(PlayerPrefs.GetInt("Level2") > 0 && GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.25f, Screen.width*0.2f, Screen.height*0.1f), "Level 2"))
		{
			if(PlayerPrefs.GetInt("Level2") > 0)
			{
				Application.LoadLevel(2);	
			}
		}
			
		if(PlayerPrefs.GetInt("Level3") > 0 && GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.3f, Screen.width*0.2f, Screen.height*0.1f), "Level 3"))
		{
			if(PlayerPrefs.GetInt("Level3") > 0)
			{
				Application.LoadLevel(3);	
			}
		}
		
		if(PlayerPrefs.GetInt("Level4") > 0 && GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.35f, Screen.width*0.2f, Screen.height*0.1f), "Level 4"))
		{
			if(PlayerPrefs.GetInt("Level4") > 0)
			{
				Application.LoadLevel(4);	
			}
		}
		
		if(PlayerPrefs.GetInt("Level5") > 0 && GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.45f, Screen.width*0.2f, Screen.height*0.1f), "Level 5"))
		{
			if(PlayerPrefs.GetInt("Level5") > 0)
			{
				Application.LoadLevel(5);	
			}
		}
		
		if(PlayerPrefs.GetInt("Level6") > 0 && GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.5f, Screen.width*0.2f, Screen.height*0.1f), "Level 6"))
		{
			if(PlayerPrefs.GetInt("Level6") > 0)
			{
				Application.LoadLevel(6);	
			}
		}
		
		if(PlayerPrefs.GetInt("Level7") > 0 && GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.55f, Screen.width*0.2f, Screen.height*0.1f), "Level 7"))
		{
			if(PlayerPrefs.GetInt("Level7") > 0)
			{
				Application.LoadLevel(7);	
			}
		}
		if(PlayerPrefs.GetInt("Level8") > 0 && GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.6f, Screen.width*0.2f, Screen.height*0.1f), "Level 8"))
		{
			if(PlayerPrefs.GetInt("Level8") > 0)
			{
				Application.LoadLevel(8);	
			}
		}
		if(PlayerPrefs.GetInt("Level9") > 0 && GUI.Button(new Rect(Screen.width*0.5f, Screen.height*0.65f, Screen.width*0.2f, Screen.height*0.1f), "Level 9"))
		{
			if(PlayerPrefs.GetInt("Level9") > 0)
			{
				Application.LoadLevel(9);	
			}
		}
		// Level10 is the last key that the chain in Update writes.
		if(PlayerPrefs.GetInt("Level10") > 0 && GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.7f, Screen.width*0.2f, Screen.height*0.1f), "Level 10"))
		{
			if(PlayerPrefs.GetInt("Level10") > 0)
			{
				Application.LoadLevel(10);	
			}
		}
		
	}
}
