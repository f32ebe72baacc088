/*
 * Starts on the patrol camera with the radar flag set. On a key press it switches to the main and
 * gun-view cameras and sets the public static crosshair and screen-touch flags.
 */
using UnityEngine;

public class CameraStatus : MonoBehaviour
{
    public GameObject patrolingCamera;
    public GameObject mainCamra;
    public GameObject gunViewCamra;
    //Gun object
    public GameObject gun;
    private bool changeCamera;
    private bool firstLook = false;
   private bool enemyActive = false;
   private bool isCamraActiveReload = true;
   private bool isCamraActiveHitDown = true;
   private bool isCamraActiveFire = true;	
	
	private bool loopCamera;
	public static bool isCrosshair;
	public static bool isScreenTouchr=false;
	
	public static bool isHealthStop;
	public static bool isReadarActive;
	
	
    // Use this for initialization
    void Start()
    {
	isReadarActive = true;

        patrolingCamera.SetActive(true);
        mainCamra.SetActive(false);
        gunViewCamra.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
		// Runs on every key press but repeats the same switch, so only the first press changes
		// anything.
		if(Input.anyKeyDown)
		{
		firstLook = true;
		isReadarActive = false;
		isScreenTouchr = true;
		patrolingCamera.SetActive(false);
        mainCamra.SetActive(true);
		gunViewCamra.SetActive(true);
        isCrosshair = true;

		}
		
    } //Update
	
		
}
