/*
 * Makes the z scale flicker by easing 10% per frame toward a random target between minS and maxS,
 * redrawn on about half the frames, while spinning 0.2 degrees per frame about forward; it stops
 * while paused.
 */
using UnityEngine;

public class lightWavingScript : MonoBehaviour {
	public float minS;
	public float maxS;
	private float tgtS;
	private float currentS;
	
	private liveManager _manager;
	// Use this for initialization
	void Start () {
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager> ();
		currentS=transform.localScale.z;
		tgtS=Random.Range (minS,maxS);
	}
	
	// Update is called once per frame
	void Update () {
		//pausing
		if(_manager.isPausing()){
			return;
		}
		currentS=currentS*0.9f+tgtS*0.1f;
		transform.localScale=new Vector3(transform.localScale.x,transform.localScale.y,currentS);
		transform.Rotate(Vector3.forward, 0.2f);
		if(Random.Range (0,2)==0){
			tgtS=Random.Range (minS,maxS);
		}
	}
	
}
