using UnityEngine;

/// <summary>
/// While activate is set the enemy runs to destinationPoint, then hands over to its
/// MarineTroopHitDownToRun. Held while the level is paused.
/// </summary>
public class ActivationCodeHitDown : MonoBehaviour {

	public bool activate;
	public Transform destinationPoint;
	private GamePlayScript gameManagerScript;
	private MarineTroopHitDownToRun troop;

	// Use this for initialization
	void Start () {
	
		gameManagerScript = GameObject.Find("GamePlayManager").GetComponent<GamePlayScript>();
		troop = GetComponent<MarineTroopHitDownToRun>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!activate || gameManagerScript.isPause)
			return;
		
		// Same run as the terrorist branch: 30 units/s, arrived within 1 unit.
		if(Vector3.Distance(transform.position, destinationPoint.position) <= 1)
		{
			troop.instantiateEnemyFunction();
			troop.enabled = true;
			activate = false;
		}
		else
		{
			transform.forward = destinationPoint.position - transform.position;
			transform.Translate(Vector3.forward*30f*Time.deltaTime);
			animation.CrossFade(troop.runAnimation.name, 0.3f, PlayMode.StopAll);
		}
	}
}
