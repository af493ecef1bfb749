/*
 * Flickers a material's _TintColor alpha while not paused by easing it toward a random target
 * between minA and maxA.
 */
using UnityEngine;

public class blinkScript_tintColor : MonoBehaviour
{
	private liveManager _manager;
	public float minA;
	public float maxA;
	private float tgtA;
	private float currentA;

	private Color thisColor;
	// Use this for initialization
	void Start()
	{
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();
		tgtA = Random.Range(minA, maxA);
	}

	// Update is called once per frame
	void Update()
	{
		//pausing
		if(_manager.isPausing()){
			return;
		}
		currentA=currentA*0.9f+tgtA*0.1f;
		thisColor=renderer.material.GetColor("_TintColor");
		thisColor.a=currentA;
		renderer.material.SetColor("_TintColor",thisColor);
		// The integer Random.Range excludes its upper bound, so a new target is picked on about
		// half of frames.
		if(Random.Range (0,2)==0){
			tgtA=Random.Range (minA,maxA);
		}
	}
}
