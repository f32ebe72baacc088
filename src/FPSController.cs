using UnityEngine;

/// <summary>
/// Mouse look. The speed is chosen by PlayerPrefs "Sensitivity": 0 low, 1 medium, 2 high.
/// </summary>
public class FPSController : MonoBehaviour {

	public float[] sensitivitySpeeds = new float[3]{1f, 2f, 4f};
	private float rotationX;
	private float rotationY;

	// Use this for initialization
	void Start () {
	
		rotationX = transform.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
	
		float speed = sensitivitySpeeds[PlayerPrefs.GetInt("Sensitivity")];
		rotationX += Input.GetAxis("Mouse X") * speed;
		rotationY += Input.GetAxis("Mouse Y") * speed;
		transform.eulerAngles = new Vector3(-rotationY, rotationX, 0);
	}
}
