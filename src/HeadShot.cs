using UnityEngine;

/// <summary>
/// The player's breathing when hurt: BreathingSound may be called every frame, and the clip starts again
/// only once it has played through.
/// </summary>
public class HeadShot : MonoBehaviour {

	public AudioClip breathingClip;
	private float nextBreath;

	public void BreathingSound()
	{
		if(Time.time >= nextBreath)
		{
			audio.PlayOneShot(breathingClip);
			nextBreath = Time.time + breathingClip.length;
		}
	}
}
