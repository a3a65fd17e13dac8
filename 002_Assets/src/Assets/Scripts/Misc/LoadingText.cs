using UnityEngine;

public class LoadingText : MonoBehaviour
{
	float accum;
	float timeleft;	// Left time for current interval
	float updateInterval = 0.5f; // How often should the number update?
	
	// Use this for initialization
	public void Start ()
	{
		// Disables itself without a GUIText so Update never writes to a missing component.
		if( !guiText ) {
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;
		accum = 0.0f;
	}
	
	// Update is called once per frame
	public void Update ()
	{
        // Interval ended - update GUI text and start new interval
		timeleft -= Time.smoothDeltaTime;
		if( timeleft <= 0.0f ) {
			// The counter is not tied to real progress. It adds 5 every half second, reaching 100
			// after 10 seconds and continuing past it.
			accum += 5.0f;
			guiText.text = "Loading... " + accum.ToString();
                timeleft = updateInterval;
			}
	}
}
