/*
 * Shows a frame-rate counter in a TextMesh spawned at a fixed spot for the UI camera. It averages
 * the per-frame rates over each update interval and refreshes the text once per interval.
 */
using UnityEngine;

public class FPSscript : MonoBehaviour {
	
	public float m_updateInterval = 1.0F;

	public GameObject text;
	private GameObject txtInstance;
	
	private float m_accumulated = 0; 
	private float m_timeUntilNextInterval;
	private int m_numFrames = 0; 
	
	void Start() {
		// The position converts the reference point (550,1200) into world units using
		// SpriteScript's screen and scale values.
		txtInstance = (GameObject)Instantiate(text, new Vector3((550.0f-SpriteScript.widthScreen*0.5f)/SpriteScript.widthScreen*SpriteScript.widthScale,
		                                                        SpriteScript.uiCamY + (1200.0f-SpriteScript.heightScreen*0.5f)/SpriteScript.heightScreen*-SpriteScript.heightScale,
		                                                        0), Quaternion.identity);
		txtInstance.tag = "Untagged";
		txtInstance.transform.localScale *= 0.4f;
		txtInstance.GetComponent<TextMesh>().text  = string.Empty;
		
		m_timeUntilNextInterval = m_updateInterval;
	}
	
	void Update() {
		// Update the time.
		m_timeUntilNextInterval -= Time.deltaTime;
		// Each frame adds timeScale divided by the frame time: 60 frames of 1/60 s at timeScale 1
		// sum to 3600 and average 60. A frame that takes no time (timeScale 0) is not counted.
		if (Time.deltaTime > 0) {
			m_accumulated += Time.timeScale/Time.deltaTime;
			++m_numFrames;
		}
		
		if (m_timeUntilNextInterval <= 0.0) {
			// Calculate the FPS display text, replace the current one.
			float fps = m_accumulated / m_numFrames;
			string format = System.String.Format("FPS: {0:F2}", fps);
			txtInstance.GetComponent<TextMesh>().text = format;
			
			// Reset the interval accumulators.
			m_timeUntilNextInterval = m_updateInterval;
			m_accumulated = 0.0f;
			m_numFrames = 0;
		}
	}
}
