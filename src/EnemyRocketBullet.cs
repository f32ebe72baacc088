/*
 * When it hits an object tagged Player, Terrain or Untagged, hides the bullet transform and spawns
 * an explosion that is removed after 3 s. Only a Player hit also plays the rocket sound, and only
 * when the SoundOn preference reads "True".
 */
using UnityEngine;

public class EnemyRocketBullet : MonoBehaviour {

public Transform bullet;
public GameObject prefebExplosion;
public AudioClip HeliRocketFireSound;

	// Use this for initialization
	void Start () {
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	} 
	
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Player" )
		{
			// The bullet is deactivated, not destroyed.
			bullet.gameObject.SetActive(false);
			GameObject bulletExplosion = Instantiate(prefebExplosion,transform.position,transform.rotation) as GameObject;
			Destroy(bulletExplosion,3);
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{
			AudioSource.PlayClipAtPoint(HeliRocketFireSound,transform.position);
			}
			
		}
		else if ((collision.gameObject.tag == "Terrain" || collision.gameObject.tag == "Untagged" ))
		{
			bullet.gameObject.SetActive(false);
			GameObject bulletExplosion = Instantiate(prefebExplosion,transform.position,transform.rotation) as GameObject;
			Destroy(bulletExplosion,3);

		}
	}
}
