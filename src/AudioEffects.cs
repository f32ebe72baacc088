/*
 * Plays clip1 once while FPSInputController.attack is false, then, the first time attack is true,
 * swaps in music and loops it.
 */
using UnityEngine;

public class AudioEffects : MonoBehaviour {

	private bool oneTime;
	public AudioClip clip1;
	public AudioClip music;
	private bool oneTime2;
	
	// Use this for initialization
	void Start () {
	
		// Arm both one-shot flags so each branch runs once.
		oneTime = true;
		oneTime2 = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!FPSInputController.attack && oneTime)
		{
			audio.clip = clip1;
			audio.Play();
			oneTime = false;
		}
		
		if(FPSInputController.attack && oneTime2)
		{
			audio.clip = music;
			audio.loop = true;
			audio.Play();
			oneTime2 = false;
		}
	
	}
}
