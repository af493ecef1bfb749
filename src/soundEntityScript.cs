/*
 * Plays one audio clip and ramps its volume up by one per second, or down after fadeOut is called,
 * until the object is destroyed at zero.
 */
using UnityEngine;

public class soundEntityScript : MonoBehaviour {
	
	private bool isFade=false;
	public bool isBGM=false;
	private bool isUp=false;
	private bool isPausing=false;
	private float destBuffer=1.0f;

	void Start() {
		if(!audio.isPlaying)
			audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if (isFade) {
			audio.volume-=Time.deltaTime;
			if(audio.volume<=0.0f)
				Destroy(gameObject);
		} else if (audio.volume<1.0f)
			audio.volume+=Time.deltaTime;
		// Once per second, a finished clip that was not paused removes its object.
		if (destBuffer>0.0f) {
			destBuffer-=Time.deltaTime;
		} else {
			destBuffer=1.0f;
			if(!audio.isPlaying&&!isPausing) {
				Destroy(gameObject);
			}
		}
	}
	
	public void fadeOut() {
		isFade=true;
	}

	public void setLoop(bool val) {
		audio.volume=0.0f;
		audio.loop=val;
		isBGM=val;
	}
	
	public void pause() {
		isPausing=true;
		audio.Pause();
	}
	
	public void play() {
		isPausing=false;
		audio.Play();
	}
}
