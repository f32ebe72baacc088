/*
 * Hides its renderer unless it is named BossIndicator, and turns to face CameraShifter every
 * frame.
 */
using UnityEngine;

public class HealthBarScript : MonoBehaviour {
	void Start () {
		if(gameObject.name!="BossIndicator")
		renderer.enabled=false;
	}
	
	void Update () {
	transform.LookAt(GameObject.Find("CameraShifter").transform);
	}
}
