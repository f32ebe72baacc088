using UnityEngine;

/// <summary>
/// The player's rifle. Clip holds the loaded rounds; the rest stay in PlayerPrefs "AmmoPacks". A shot
/// casts a ray from the middle of the player's view.
/// </summary>
public class Gun : MonoBehaviour {

	// Zoom step, 0 to 3.
	public static float SliderValue;
	public bool Zooming;
	public int Clip;
	public int clipSize = 10;
	public int damage = 50;
	public float normalView = 60;
	public float zoomView = 30;
	public float zoomStepView = 6;

	// Rounds left, clip and packs together.
	public int AmmoPack {
		get { return Clip + PlayerPrefs.GetInt("AmmoPacks"); }
	}

	// Use this for initialization
	void Start () {
	
		Reload();
	}
	
	// Update is called once per frame
	void Update () {
	
		Camera.main.fieldOfView = Zooming ? zoomView - SliderValue * zoomStepView : normalView;
	}
	
	public void ZoomDeltaOverride(int step)
	{
		SliderValue = step;
	}
	
	public void Fire()
	{
		if(Clip <= 0)
			Reload();
		if(Clip <= 0)
			return;
		Clip--;
		
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.tag == "head")
			{
				hit.collider.transform.root.GetComponent<StatusSniper>().ApplyDamage(damage, ray.direction, 0);
				PlayerPrefs.SetInt("HeadShots", PlayerPrefs.GetInt("HeadShots") + 1);
				Health.shot = true;
			}
			else if(hit.collider.tag == "Enemy")
			{
				hit.collider.transform.root.GetComponent<StatusSniper>().ApplyDamage(damage, ray.direction);
				Health.shot = true;
			}
		}
	}
	
	// Takes what the clip lacks out of AmmoPacks.
	void Reload()
	{
		int rounds = System.Math.Min(clipSize - Clip, PlayerPrefs.GetInt("AmmoPacks"));
		Clip += rounds;
		PlayerPrefs.SetInt("AmmoPacks", PlayerPrefs.GetInt("AmmoPacks") - rounds);
	}
}
