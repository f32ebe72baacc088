/*
 * On every GUI pass, casts a ray from the centre of the main camera's view. When it hits an Enemy
 * or head collider, it turns on the renderer of the headCube found at headPath under that object's
 * root.
 */
using UnityEngine;

public class FollowEnemy : MonoBehaviour 
{
	private Vector2 guiPosition;
	public Texture tex;
	
	string headPath = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/headCube";

	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	 void OnGUI()
	{
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		RaycastHit hit;
		
		if(Physics.Raycast(ray,out hit))
		{
			if(hit.collider.tag == "Enemy" || hit.collider.tag == "head")
			{
				if(hit.collider.transform.root != null)
				{
					if(hit.collider.transform.root.Find(headPath) != null)
					{
							hit.collider.transform.root.Find(headPath).renderer.enabled = true;
					}
				} 
			}
			
		}
		
	}
}
