/*
 * Spawns a bullet at bulletPosition and pushes it toward the Player object, or toward
 * CameraShifter when no Player exists. One of three random offsets bends the aim, and only the
 * upward one, when aimed at the Player, subtracts playerDamage from GamePlayScript.PlayerHealth.
 * Start caches the two scene objects that BulletFire needs.
 */
using UnityEngine;

public class BulletFireScript : MonoBehaviour 
{
	public GameObject bullet;
	public GameObject bulletPosition;
	public int bulletSpeed;
	public float bulletLifeTime;
	
	private float bulletStartPosition;
	
	private bool causeDamage;
	private GameObject cameraShifter;
	
	private GameObject  gamePlayManager;
	public int playerDamage;
		
	void Start()
	{
		cameraShifter = GameObject.Find("CameraShifter");
		gamePlayManager = GameObject.Find("GamePlayManager");
	}
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	public void BulletFire()
	{
		
		GameObject bulletInstance = Instantiate(bullet, bulletPosition.transform.position, bulletPosition.transform.rotation) as GameObject;
		Vector3 vecForBulletDirection;
		
		if(GameObject.Find("Player")!=null)
		{
			causeDamage = true;
			vecForBulletDirection = GameObject.Find("Player").transform.position - bulletInstance.transform.position;
		}
		else
		{
			causeDamage = false;
			vecForBulletDirection = cameraShifter.transform.position - bulletInstance.transform.position;
		}
		
		
		// Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2 and the
		// default branch is not reached.
		int rand = Random.Range(0, 3);
		switch (rand)
		{
			case 0:
			vecForBulletDirection.x -= 0.3f;
			break;
			
			case 1:
			vecForBulletDirection.y -= 0.30f;
			break;
           
			case 2:
			vecForBulletDirection.y += 0.45f;
			if (causeDamage) 
			{
				gamePlayManager.GetComponent<GamePlayScript>().PlayerHealth -= playerDamage;
			}
			break;
           
			default:
			Debug.Log("Oops");
			break;
		}
		
		bulletInstance.rigidbody.AddForce(vecForBulletDirection * bulletSpeed);
		Destroy(bulletInstance.gameObject, bulletLifeTime);
	}
}
