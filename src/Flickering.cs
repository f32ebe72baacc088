/*
 * Fills _lights from objects tagged Light, then toggles every light's enabled state once per
 * second, starting 0.1 s in, so each light blinks on and off.
 */
using UnityEngine;

public class Flickering : MonoBehaviour
{
    [SerializeField]
    private Light[] _lights = new Light[6];
	// Use this for initialization
	void Start ()
    {
        var lightsGO = GameObject.FindGameObjectsWithTag("Light");

        for (int i =0; i< lightsGO.Length; i++)
        {
            _lights[i] = lightsGO[i].GetComponent<Light>();
        }
        InvokeRepeating("Blink", 0.1f, 1f );
	
	}
	
    void Blink()
    {
        foreach (var light in _lights)
        {
            light.enabled = !light.enabled;
        }
    } //Blink()..        
}
