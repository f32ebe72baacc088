/*
 * Starting 5 s in, polls every 2.5 s until every entry of levelEnemies has been destroyed. It then
 * spawns one boss per spawn transform, each sent to the matching attack position, and shows the
 * boss-entry camera for 3 s. A second 2.5 s poll waits until every boss is gone and, 3 s later,
 * flags GamePlayScript as level clear and paused. Both polls detect deaths through Unity's null
 * check on destroyed objects.
 */
using UnityEngine;

public class EnemyActivationScriptLevelOne : MonoBehaviour {

	//Instantiate Enemies
	public GameObject[] levelEnemies;
	public GameObject playerTransform;
	
	public Transform[] enemyInstTransforms;
	public Transform[] enemyAttackPositions;
	private bool activatedOnce;
	public GameObject prefab;
	public bool[] takeCoverBehavior;
	
	private bool skipBossArrival;
	private bool allEnemiesDead;
	public Camera bossEntryCamera;
	
	public Camera mainPlayerCamera;
	public Camera gunViewCamera;

	public GameObject actionCamera;
	
	// Level clear code
	private bool allBossesDead;
	private GameObject[] LevelBosses; 
	
	// Use this for initialization
	void Start () {
		
		InvokeRepeating("bossArrivalCheck", 5f, 2.5f); //Delayed boss arrival
		Time.timeScale = 1;
		// Sized to enemyInstTransforms so that each boss slot lines up with its spawn point, and
		// enemyAttackPositions needs at least as many entries.
		LevelBosses = new GameObject[enemyInstTransforms.Length];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	private void bossArrivalCheck()
	{
		if(skipBossArrival)
		return;
	
		allEnemiesDead = true;
		for (int i=0;i < levelEnemies.Length; i++) 
		{
			if(levelEnemies[i]!=null)
			{
				allEnemiesDead = false;
			}
		}
		
		if(allEnemiesDead)
		{
			instantiateEnemies();		
			// Stops later poll calls from spawning the bosses again.
			skipBossArrival = true;
		}
	} //BossArrival Check()...	
	
	void instantiateEnemies()
	{	
			for (int i = 0; i < enemyInstTransforms.Length; i++) 
			{
				LevelBosses[i] = Instantiate(prefab, enemyInstTransforms[i].transform.position, enemyInstTransforms[i].transform.rotation) as GameObject;
				// Each boss prefab must carry an ActivationCodeHitDown component.
				LevelBosses[i].GetComponent<ActivationCodeHitDown>().destinationPoint = enemyAttackPositions[i];
				LevelBosses[i].GetComponent<ActivationCodeHitDown>().activate = true;
			}	
			bossEntry();
			Invoke("normalCamera", 3);
			InvokeRepeating("LevelClearCheck",5,2.5f);
	}					
	
	void LevelClearCheck()
	{
		allBossesDead = true;
		for (int i = 0; i < enemyInstTransforms.Length; i++) 
		{
				if(LevelBosses[i] != null)
				{
				allBossesDead = false;
				}
		}
		if(allBossesDead)
		Invoke("nextLevelLoad",3);
	}
	
	void nextLevelLoad()
	{
		GameObject.Find("GamePlayManager").GetComponent<GamePlayScript>().isLevelClear=true;
		GameObject.Find("GamePlayManager").GetComponent<GamePlayScript>().isPause=true;	
	}
	
	
		
	
	void bossEntry()
	{
		mainPlayerCamera.enabled = false;
		gunViewCamera.enabled = false;
		bossEntryCamera.enabled = true;
	}
	
	void normalCamera()
	{
		mainPlayerCamera.enabled = true;
		gunViewCamera.enabled = true;
		bossEntryCamera.enabled = false;	
		actionCamera.SetActive(true);
		enabled = false;
	}
	
	
}
