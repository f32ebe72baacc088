using UnityEngine;

public class CaptureScreenShots : MonoBehaviour {

	private int i;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.T)) {
		
			// Size factor 2 saves at twice screen resolution. i numbers files from 0 and restarts
			// each run.
			Application.CaptureScreenshot("Screenshot "+i+++".png",2);
		}
	
	}
}
