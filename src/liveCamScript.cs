/*
 * Orbits the camera about the world y axis and aims it at the liveCamLookAt object; angle, radius
 * wobble and height wobble each step a fixed number of degrees per frame, so speed follows frame
 * rate.
 */
using UnityEngine;

public class liveCamScript : MonoBehaviour {
	private liveManager _manager;
	
	private Transform lookAt;
	public float R;
	public float Rrange;
	public float Rspeed;
	private float ra;
	public float Speed;
	public float Y;
	public float Yrange;
	public float Yspeed;
	private float ya;
	private float a=180;
	
	void Start () {
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager> ();
		lookAt = GameObject.FindWithTag ("liveCamLookAt").GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		//pausing
		if(_manager.isPausing()){
			return;
		}
		
		
		a+=Speed;
		ya+=Yspeed;
		ra+=Rspeed;
		// With a=180 and ra=0 at start, the camera sits at x=0, z=-R.
		transform.position=new Vector3(Mathf.Sin (Mathf.Deg2Rad*a)*(R+Mathf.Sin (Mathf.Deg2Rad*ra)*Rrange),Y+Mathf.Sin (Mathf.Deg2Rad*ya)*Yrange,Mathf.Cos (Mathf.Deg2Rad*a)*(R+Mathf.Sin (Mathf.Deg2Rad*ra)*Rrange));
		transform.LookAt(lookAt,Vector3.up);
	}
}
