using UnityEngine;

/// <summary>
/// Shows a blood texture over the whole screen for one second: 0 and 1 for the two sides, 2 for the middle.
/// </summary>
public class HeadShotDisplay : MonoBehaviour {

	public Texture[] bloodTextures;
	private Texture shownTexture;
	private float hideTime;

	public void bloodTexture(int index)
	{
		shownTexture = bloodTextures[index];
		hideTime = Time.time + 1f;
	}
	
	void OnGUI()
	{
		if(shownTexture != null && Time.time < hideTime)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), shownTexture);
	}
}
