using UnityEngine;

/// <summary>
/// The player's fire input. The left mouse button fires the gun; the first shot starts the fight.
/// </summary>
public class FPSInputController : MonoBehaviour {

	public static bool attack;
	// True while the gun is zoomed; GunHanddle keeps it in step.
	public static bool slider;
	public Gun gun;

	// Use this for initialization
	void Start () {
	
		attack = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
			gun.Fire();
			attack = true;
		}
	}
}
