using UnityEngine;

/// <summary>
/// Shows the average frame rate on a TextMesh every 0.5 seconds.
/// </summary>
public class FPSDemo : MonoBehaviour {

	float updateInterval = 0.5f;
	
	private float accum   = 0; // FPS accumulated over the interval
	private float frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	// Use this for initialization
	void Start(){
		if( !GetComponent<TextMesh>() ){
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		Debug.Log ("FPS called");
		Application.targetFrameRate = 60;
		timeleft = updateInterval;
		// With vSync off, targetFrameRate 60 takes effect.
		QualitySettings.vSyncCount = 0;
	}//	END Start.
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		// Frames lasting 1/60 s over a 0.5 s interval give accum 1800 over 30 frames, so the
		// readout is 60.00.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			GetComponent<TextMesh>().text = "FPS = " + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}

}//	END Class.
