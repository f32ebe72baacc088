/*
 * Draws a health bar in screen space above a target object. Each frame Update projects a point one
 * localScale.y above the target to screen coordinates, and OnGUI sizes the bar from the health
 * value and draws it at that point. The static playerHealth and shot fields are shared by every
 * instance, so a change to them reaches all bars at once, and no bar is drawn until shot is true.
 */
using UnityEngine;

public class Health : MonoBehaviour {
	
	//--------World space indicator----
	
	public Vector3 pos;
	public float xOffset = 0.0f;
	public float yOffset = 0.0f;
	
	public Texture aTexture;
	
	//===============Players Health Bar====
	public float tisekato;
	private float clockFGMaxWidth;
	public  float currentHealth;
	public Texture clockBG;
	private float btnHealthX;
	private float btnHealthY;
	private float btnHealthWidth;
	private float btnHealthHeight;
	/// <summary>
	/// Shared across all instances. Exactly 105 leaves the bar at the currentHealth set in Start
	/// (100). Any other value from 0 up is copied into currentHealth.
	/// </summary>
	public static float playerHealth = 105.00f;
	private float newBarWidth;
	
	public static bool shot;
	
	//-----------------------------------------
	
	
	
	
	//-----for World space indicator------
	
	 public GameObject target;
	 public Texture clockFG;

    public float top;
    public float left;
	
	void Start () 
	{
		clockFGMaxWidth=clockFG.width;
		currentHealth=100f;
		
		
		btnHealthWidth = Screen.width * .332f;
		btnHealthHeight = Screen.height*.043f;
		btnHealthX = Screen.width * .12f;
		btnHealthY = Screen.height * .048f;
		
		
		
		
		
	}

    
	
	
	void Update () 
	{
		

		
		Vector3 wantedPos = target.transform.position+new Vector3(0,target.transform.localScale.y,0) ;
		
		print(target.transform.position.y);
		Vector2 pos= (Vector2)Camera.main.WorldToScreenPoint(wantedPos);
		print(tisekato);
		left=pos.x;
		// Screen points measure y from the bottom and GUI rects measure it from the top, so y is
		// flipped here.
		top=Screen.height-pos.y;
		
		
	}
	
	
	void OnGUI()
	{
		
		
		if ( playerHealth>= 0 )
		{
			if ( playerHealth== 105)
			{
				// At 100 health on a 1000-pixel-wide screen the width is 1 * 332 / 3.23, about
				// 102.8 pixels.
				newBarWidth = (currentHealth/100) * btnHealthWidth / 3.23f;
			}
			else
			{
				currentHealth= playerHealth;
				newBarWidth = (currentHealth/100) * btnHealthWidth / 3.23f;
			}
			
			
		}	
		
		
		if(playerHealth<=105 && playerHealth >=0 && shot)
		{
			// The height is btnHealthHeight times -0.6, for example -15.48 on a 600-pixel-tall
			// screen.
			GUI.DrawTexture(new Rect(left, top, newBarWidth, (btnHealthHeight - btnHealthHeight * 1.6f)), clockFG);
		}
		
		
		
	}

		
}
