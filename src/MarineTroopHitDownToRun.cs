/*
 * Drives an enemy soldier of one of three kinds. Start caches the GamePlayManager script and uses
 * the CameraShifter transform as the player, sets animation wrap modes and starts the repeating
 * changePosition pick. On each unpaused frame, Update either stands and attacks (mafia) or runs to
 * the current terroristPoints or bossPoints entry and attacks once it arrives; coverBehavior
 * switches it between a cover animation and attacking. Attack turns toward the player, fires
 * through BulletFireScript behind the fire cooldown, and casts a ray at PlayerForHealth that picks
 * a blood texture and, on a one-in-five roll, sets the static isZombieHitPlayer flag.
 */
using UnityEngine;
using System;
using System.Collections;

public class MarineTroopHitDownToRun : MonoBehaviour
{
	/// <summary>
	/// Chooses which axis of the muzzle position, in FPSCamera local space, decides the blood
	/// texture side in Attack.
	/// </summary>
	public enum Axis{ X, Y, Z };
	public enum Enemies {mafia, terrorist, boss};
	public Axis bulletAxis;
	public Enemies enemyType;
	
	public AnimationClip runAnimation;
	private float damage = 0.5f;
	public int zombieActivationDistance = 30;
	public float attackDist;
	public float reloadDistance;
	
	public Transform player;
	public AnimationClip ReloadAnim;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public bool attack = false;
	public Transform model;
	
	private Transform _me;        
	private float tempspeed;
	private float localSpeed = 5f;
	private bool isZombieHit = false;
	private bool isZombieRun = false;
	public static bool isZombieHitPlayer = false;
	public bool isDrawBloodTexture = false;
	public static bool isEnemyHitDown = false;
	private bool isEnemyReloadComplete = false;
	private float time;
	private float alpha;
	
	//OPTIONAL VARIABLES - //MAFIA TROOP DOWN TO RUN
	public GameObject flame;
	public Transform flamePos;
	public AnimationClip takeCoverAnim;
	public GameObject PlayerForHealth;
	public bool coverBehavior = false;
	private bool takeCover = true;
	private bool attackStarted = false;
	
	//TERRORIST TROOP DOWN TO RUN
	private bool moveNextPoint = false;
	private bool nextPointReached = false;
	private int randomPoint;
	public Transform[] terroristPoints;
	/// <summary>
	/// Holds Time.time at Start, so the LevelOneBoss fire delay shrinks as the time since then
	/// grows.
	/// </summary>
	private float bossTime;
	private GamePlayScript gameManagerScript;
	public Transform[] bossPoints;
	public static float playerHealth = 1000f;
	private bool fire = true;
	
	public void instantiateEnemyFunction()
	{
		PlayerForHealth = GameObject.Find("Player");
		//Have to put the function of Mafia Troop specifically as there may be delay in instantiating the player and the GUI script can't find it.
	}
	
	// Use this for initialization
	void Start ()
	{
		gameManagerScript = GameObject.Find("GamePlayManager").GetComponent<GamePlayScript>();
		player = GameObject.Find("CameraShifter") .transform;
		tempspeed = localSpeed;
		
		// _me falls back to this object's transform when it is not assigned; Attack rotates the
		// enemy through it.
		if (!_me)
		{
			_me = transform;
		}
	
		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		
		model.animation.Stop(attackAnim.name);	
		
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		
		//For terrorist
		InvokeRepeating("changePosition", 1f, (UnityEngine.Random.Range(5,8)));
		bossTime = Time.time;
	}
	
	/// <summary>
	/// Started from Start for every enemy type, repeating every 5, 6 or 7 s; Range(int,int)
	/// excludes 8 and the interval is drawn once. A repeat is stepped to the next index with
	/// wraparound: with Length 4, a repeated 3 becomes 0. An empty terroristPoints keeps index 0.
	/// Boss indexes bossPoints with this same value, so bossPoints needs at least as many entries.
	/// </summary>
	void changePosition()
	{
		moveNextPoint = true;
		int lastPoint = randomPoint;
		randomPoint = UnityEngine.Random.Range(0,terroristPoints.Length);
		if(randomPoint == lastPoint && terroristPoints.Length > 0)
		{
			randomPoint++;
			randomPoint = randomPoint % terroristPoints.Length;
		}
		nextPointReached = false;
	}

void Spark()
	{        
		// Spark when shoot    	
		Destroy (Instantiate (flame, flamePos.transform.position, flamePos.transform.rotation), 0.09f);
    }
	
	/// <summary>
	/// Works on this object's own Animation component, while Start and Attack play clips on
	/// model.animation.
	/// </summary>
	void pauseAnimation()
	{
		animation[attackAnim.name].speed = 0;
		if(takeCoverAnim)
			animation[takeCoverAnim.name].speed = 0;
	}
	
	void resumeAnimation()
	{
		// Speeds change only when the attack state is at 0, as pauseAnimation leaves it, so the
		// call Update makes every frame otherwise does nothing.
		if(animation[attackAnim.name].speed == 0)
		{
			animation[attackAnim.name].speed = 1;
			if(takeCoverAnim)
				animation[takeCoverAnim.name].speed = 1;
		}
	}

	
	// Update is called once per frame
	void Update ()
	{
		// isPause is read every frame; while it is set, the rigidbody is frozen and the attack and
		// cover animations are halted.
		if(!gameManagerScript.isPause)
		{
			resumeAnimation();
			switch(enemyType)
			{
				case Enemies.mafia:
                {
					if(coverBehavior)
					{
						// Every frame in this branch issues another 3 s Invoke; once those calls
						// start firing, takeCover flips and the enemy moves to the other branch,
						// which schedules the flip back the same way.
						if(takeCover)
						{	
							takeCoverAnimation();
							localSpeed = 0;
							// FreezeAll keeps physics from moving or rotating the body while it
							// holds its position.
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					
							Invoke("takeCoverFalse", 3);
						}
				        else
				        {	
							localSpeed = 0;
							Attack();
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					
							Invoke("takeCoverTrue", 3);
						}
					}
					else
					{
						localSpeed = 0;
						Attack();
					
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
					break;
				}
				case Enemies.terrorist:
				{
					// Attack sets attackStarted, so the first terrorist frame after any attack
					// disables ActivationCodeHitDown.
					if(attackStarted)
					{
						gameObject.GetComponent<ActivationCodeHitDown>().enabled = false;
						attackStarted = false;
					}
					
					// Coming within 1 unit counts as arrival; nextPointReached then stays true
					// until changePosition clears it for a new point.
					if(Vector3.Distance(transform.position, terroristPoints[randomPoint].position) <= 1)
					{
						nextPointReached = true;
					}
					if(nextPointReached)
					{
						localSpeed = 0;
						if(coverBehavior)
						{
							if(takeCover)
							{	
								takeCoverAnimation();
								localSpeed = 0;
								rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
								Invoke("takeCoverFalse", 3);
							}
					        else
					        {	
								localSpeed = 0;
								Attack();
								rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
								Invoke("takeCoverTrue", 3);
							}
						}
						else
						{
							localSpeed = 0;
							Attack();
						
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						}
					}
					else
					{
						
						// Faces the point and moves along local forward at 30 units per second; at
						// 60 fps that is 0.5 units a frame, which fits inside the 1-unit arrival
						// radius.
						transform.forward = terroristPoints[randomPoint].position - transform.position;
						transform.Translate(Vector3.forward*30f*Time.deltaTime);
					
						animation.CrossFade(runAnimation.name, 0.3f, PlayMode.StopAll);
					}
				
					break;
				}
				
				case Enemies.boss:
				{
					if(attackStarted)
					{
						gameObject.GetComponent<ActivationCodeHitDown>().enabled = false;
						attackStarted = false;
					}
					
					if(Vector3.Distance(transform.position, bossPoints[randomPoint].position) <= 1)
					{
						nextPointReached = true;
					}
					
					if(nextPointReached)
					{
						localSpeed = 0;
						if(coverBehavior)
						{
							if(takeCover)
							{	
								takeCoverAnimation();
								localSpeed = 0;
								rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
								Invoke("takeCoverFalse", 3);
							}
					        else
					        {	
								localSpeed = 0;
								Attack();
								rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
								Invoke("takeCoverTrue", 3);
							}
						}
						else
						{
							localSpeed = 0;
							Attack();
						
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						}
					}
					else
					{
						
						transform.forward = bossPoints[randomPoint].position - transform.position;
						transform.Translate(Vector3.forward*30f*Time.deltaTime);
					
						animation.CrossFade(runAnimation.name, 0.3f, PlayMode.StopAll);
					}
				
					break;
				}
				default:
				break;
			}
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			pauseAnimation();
		}		
	}
	
	void moveToNextPoint()
	{
		moveNextPoint = false;
	}
	
	
	void takeCoverAnimation()
	{
		model.animation.Play(takeCoverAnim.name, PlayMode.StopAll);
		transform.LookAt(player.position);
	}
	
	void takeCoverTrue()
	{
		takeCover = true;
	}
	
	void takeCoverFalse()
	{
		takeCover = false;
	}
	
	
	void Attack ()
	{
			// The terrorist and boss cases read this flag on the next frame.
			attackStarted = true;
			
			// Slerp at rate deltaTime*9 turns the enemy toward the player a little each frame; the
			// next line zeroes pitch and roll so the body stays upright.
			_me.rotation = Quaternion.Slerp(_me.rotation, 
		                                        Quaternion.LookRotation(player.position - _me.position), 
		                                        Time.deltaTime * 9.0f);
		
				      _me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
				      // Every caller sets localSpeed to 0 first, so this forward step is zero.
				      Vector3 forward = _me.TransformDirection(0, 0, localSpeed);
				      rigidbody.MovePosition(rigidbody.position + forward * Time.deltaTime);
			
		          // The attack clip is not restarted while StatusSniper reports that a hit
		          // animation is playing.
		          if(!gameObject.GetComponent<StatusSniper>().playingHitAnim)
			      {
						model.animation.Play(attackAnim.name, PlayMode.StopAll);
				  }
			        if (gameObject.GetComponent<BulletFireScript>() != null && fire)
			        {
						gameObject.GetComponent<BulletFireScript>().BulletFire();
						fire = false;
						if(gameObject.name == "LevelOneBoss")
						{
							// The delay is 5 divided by the seconds since Start: after 10 s it is
							// 0.5 s and after 50 s it is 0.1 s, so the boss fires faster as time
							// goes on.
							Invoke("fireAgain", 5/(Time.time - bossTime));
						}
						else
						{
							Invoke("fireAgain", 0.5f);
						}
					}
			      isZombieRun = false;
		
		      // Runs only while the attack clip plays and PlayerForHealth is set and active.
		      if (model.animation.IsPlaying(attackAnim.name) && PlayerForHealth != null && PlayerForHealth.activeInHierarchy)
		      {
		        Vector3 directionToTarget = PlayerForHealth.transform.position - flamePos.position;
				
		        RaycastHit hit;
				// Range(0,5) returns 0 to 4, so the hit below has a one-in-five chance on each
				// frame the ray hits something.
				int ran = UnityEngine.Random.Range(0, 5);
			        if (Physics.Raycast (flamePos.position, directionToTarget, out hit))
			        {
						if(hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
						{
							 switch(bulletAxis)
							 {
								case MarineTroopHitDownToRun.Axis.X:
								{
									// Adding 3 and testing against 7 and -7 means a local x above
									// 4 gives texture 0 and a local x below -10 gives texture 1.
									// For example, x = 5 gives 8 (texture 0) and x = 0 gives 3
									// (texture 2).
									if((GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).x+3) > 7)
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(0);
									else if((GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).x+3) < -7)
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(1);
									else
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(2);
									
									break;
								}
								case MarineTroopHitDownToRun.Axis.Y:
								{
									if((GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).y+3) > 7)
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(0);
									else if((GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).y+3) < -7)
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(1);
									else
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(2);
									
									Debug.Log(GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).y);
									break;
								}
								case MarineTroopHitDownToRun.Axis.Z:
								{
									if((GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).z+3) > 7)
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(0);
									else if((GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).z+3) < -7)
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(1);
									else
										GameObject.Find("GUIManager").GetComponent<HeadShotDisplay>().bloodTexture(2);
									
									Debug.Log(GameObject.Find("FPSCamera").transform.InverseTransformPoint(flamePos.position).z);
									break;
								}
						
								default:
									Debug.Log("An error");
									break;
							 }
						}
			            // This roll is checked for any collider the ray hits, not only for those
			            // tagged Player or MainCamera.
			            if(ran == 0)
						{
						// The flag is static, so one enemy's hit sets it for every instance.
						isZombieHitPlayer = true;
			          	Vector3 shootDir = hit.point - transform.position;    
			            // The reflection is used only for the debug lines drawn below.
			            Vector3 reflectionDir = Vector3.Reflect ( shootDir, hit.normal);
			            Debug.DrawLine(transform.position, hit.point, Color.red);
			           	Debug.DrawRay (hit.point, reflectionDir, Color.green);
						
						
						
			          if (!isZombieHit)
			          {
			            isZombieHit = true;
			          }
						 }
			          
						
			        }
		      }
	}
    
	/// <summary>
	/// Ends the fire cooldown that Attack started.
	/// </summary>
	void fireAgain()
	{
		fire = true;
	}	
	
	/// <summary>
	/// Waits 0.6 s, cross-fades to the attack clip, schedules Spark 0.09 s later, then waits for
	/// the length of the clip; Spark's muzzle flame is destroyed 0.09 s after it appears.
	/// </summary>
	IEnumerator AttackAnimation ()
    {
      yield return new WaitForSeconds(0.6f);  
      animation.CrossFade(attackAnim.name);
	  Invoke("Spark", 0.09f);
      yield return new WaitForSeconds(animation[attackAnim.name].length);
    }

}
