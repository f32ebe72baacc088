/*
 * Tracks a soldier's hit points and rewards the player. A non-lethal hit adds bodyShotCash to the
 * TotalCash and Cash preferences and to GamePlayScript.cashPerKill, and a lethal hit spawns a
 * random dead body, counts a kill and removes the soldier. The three-argument ApplyDamage also
 * narrows the head cube and pays nothing on the killing hit, while the two-argument one pays on
 * every hit. Both ignore calls once hp is at or below zero.
 */
using UnityEngine;

public class StatusSniper : MonoBehaviour
{
    public int hp = 100;
    public GameObject[] deadbody;
    public AudioClip[] hitsound;
    private Vector3 velositydamage = new Vector3();
    public GameObject prefab;
    private bool produce = false;
    public AnimationClip soldierHit;
    public bool playingHitAnim;
  	private Transform headCube;
	public int bodyShotCash;
	public int headShotCash;
	public bool hitAnimationExists;
	private GamePlayScript gamePlay;
	public string headCubePath;
	private float headCubeXSize;
	public int cashPerKill;
 
	private string headObjectPath = 
	"Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/headcube"; 
	
	private AS_ActionCamera actioncam;
	private AS_RagdollReplace ragdollReplace;
	
    void Start()
    {
       	headCube = transform.Find(headCubePath);
	 	// Original width, used as the fixed step when the head is shrunk on head hits.
	 	headCubeXSize = headCube.localScale.x;
	 	gamePlay = GameObject.Find("GamePlayManager").GetComponent<GamePlayScript>(); 	
    }

	void playHitAnimation()
	{
		if(hitAnimationExists)
		{
			playingHitAnim = true;
			transform.root.gameObject.animation.Play("soldierHitRight",PlayMode.StopAll);
			// Clears playingHitAnim after half a second.
			Invoke("stopPlayingHitAnim",0.5f);
		}
	}

	void stopPlayingHitAnim ()
	{
		playingHitAnim = false;
	}
		
    public void ApplyDamage(int damage, Vector3 velosity)
    {
		if(hp <= 0)
			return;
      	
        hp = hp - damage;   
        this.velositydamage = velosity;
		playHitAnimation();
        if (hp <= 0)
        {		
        	Dead(Random.Range(0, deadbody.Length));
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + bodyShotCash);
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") + bodyShotCash);
			gamePlay.cashPerKill += bodyShotCash;
		} 
		else
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + bodyShotCash);
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") + bodyShotCash);		
			gamePlay.cashPerKill += bodyShotCash;
		}
    }
    public void ApplyDamage(int damage, Vector3 velosity, int deadIndex)
    {
		if(hp <= 0)
			return;
		
		// Example: a width of 0.3 shrinks by 0.1 per head hit and reaches zero after three hits.
		headCube.localScale -= new Vector3(headCubeXSize/3,0,0);
		playHitAnimation();
		hp = hp - damage;
        this.velositydamage = velosity;
		if(hp > 0)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + bodyShotCash);
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") + bodyShotCash);
			gamePlay.cashPerKill += bodyShotCash;
		}		
		else if (hp <= 0)
		{
			Dead(Random.Range(0, deadbody.Length));
		}        
    }
    public void Dead(int index)
    {		        
		// If deadbody is empty, Random.Range(0, 0) returns 0 and nothing happens here, so the
		// soldier stays with hp at or below zero and ignores further damage.
		if(deadbody.Length > 0 && index >=0 && index< deadbody.Length)
		{
			GameObject obj = (GameObject)Instantiate(deadbody[index], transform.position, transform.rotation);
			PlayerPrefs.SetInt("TotalKills",PlayerPrefs.GetInt("TotalKills") + 1);
			Destroy(obj, 4);		
			Destroy(transform.gameObject);
			gamePlay.showCashOnKill = true;
		}
    }
	
	/// <summary>
	/// Matches children by name under src, one level per call, and skips any child with no
	/// same-named source.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst)
	{
	    dst.transform.position = src.position;
	    dst.transform.rotation = src.rotation;
		
	    foreach (Transform child in dst.transform)
	    {
	        Transform curSrc = src.Find(child.name);
	        if (curSrc)
	        {
	             CopyTransformsRecurse(curSrc, child.gameObject);
	        }
	    }
	} 
		
}
