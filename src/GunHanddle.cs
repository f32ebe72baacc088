using UnityEngine;

/// <summary>
/// The right mouse button turns the gun's zoom on and off.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public Gun gun;

	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(1))
			gun.Zooming = !gun.Zooming;
		FPSInputController.slider = gun.Zooming;
	}
}
