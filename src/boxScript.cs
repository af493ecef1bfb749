/*
 * Animates a box that stays aligned with the manager's arParent: open() swings the lid, shake()
 * jiggles the box for a given time, and blink() runs a fixed frame schedule on a flashing sprite.
 * Each effect is a flag that Update advances once per frame; they can run together, and all freeze
 * while the manager is pausing.
 */
using UnityEngine;

public class boxScript : MonoBehaviour {
	private const int blinkDelay=2;
	private liveManager _manager;
	public GameObject top;
	public GameObject blinkObj;
	private bool isBlink;
	private int blinkFrame;
	private bool isShaking;
	private float shakeX_current;
	private float shakeY_current;
	private float shakeX_target;
	private float shakeY_target;
	private float shakeTime;
	private bool isOpen;
	private float topAngle_current;
	private float topAngle_target;
	private float t;
	// Use this for initialization
	void Start () {
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager> ();
		transform.rotation = _manager.arParent.transform.rotation;
		topAngle_current = -90;
		topAngle_target = -90;
		// The lid starts at -90 degrees about the local x axis, composed onto arParent's rotation.
		top.transform.rotation = _manager.arParent.transform.rotation * Quaternion.AngleAxis (topAngle_current,Vector3.right);
	}
	
	// Update is called once per frame
	void Update () {
		//pausing
		if(_manager.isPausing()){
			return;
		}
		//open
		if (isOpen) {
			// Eases 1% of the gap per frame, so from -90 toward 90 the first step gives -88.2;
			// within 1 degree it snaps, stops and removes the occlusionCube object.
			topAngle_current = topAngle_current*0.99f + topAngle_target*0.01f;
			if(Mathf.Abs(topAngle_current - topAngle_target)<1){
				topAngle_current = topAngle_target;
				isOpen = false;
				Destroy(GameObject.Find("occlusionCube"));
			}
			top.transform.rotation = _manager.arParent.transform.rotation * Quaternion.AngleAxis (topAngle_current,Vector3.right);
		}
		//shake
		if (isShaking) {
			// Each frame halves the distance to the shake targets, then rebuilds the rotation from
			// arParent so offsets never pile up.
			shakeX_current = shakeX_current*0.5f + shakeX_target*0.5f;
			shakeY_current = shakeY_current*0.5f + shakeY_target*0.5f;
		
			transform.rotation = _manager.arParent.transform.rotation;
			transform.rotation *= Quaternion.AngleAxis(shakeX_current,Vector3.right);
			transform.rotation *= Quaternion.AngleAxis(shakeY_current,Vector3.up);
			
			// The integer Random.Range(0,1) returns 0, so fresh targets from -3 to 2 degrees are
			// drawn every frame.
			if (Random.Range (0, 1) == 0) {
				shakeX_target = Random.Range(-3,3);
			}
			if (Random.Range (0, 1) == 0) {
				shakeY_target = Random.Range(-3,3);
			}
			
			shakeTime -= Time.deltaTime;
			if(shakeTime<0){
				transform.rotation = _manager.arParent.transform.rotation;
				isShaking = false;
			}
		}
		//blink
		if (isBlink) {
			// Counting from frame 1, the sprite flashes with a sound at frames 14, 60 and 72,
			// steps through tiles 2, 1 and 0, and is destroyed at frame 90.
			blinkFrame++;

			if(blinkFrame==1){
				showBlink(0);
			}else if(blinkFrame==14){
				_manager.GetComponent<soundScript>().playSound(2);
				showBlink(2);
			}else if(blinkFrame==16){
				showBlink(1);
			}else if(blinkFrame==20){
				showBlink(0);
			}else if(blinkFrame==60){
				_manager.GetComponent<soundScript>().playSound(2);
				showBlink(2);
			}else if(blinkFrame==62){
				showBlink(1);
			}else if(blinkFrame==66){
				showBlink(0);
			}else if(blinkFrame==72){
				_manager.GetComponent<soundScript>().playSound(2);
				showBlink(2);
			}else if(blinkFrame==74){
				showBlink(1);
			}else if(blinkFrame==78){
				showBlink(0);
			}else if(blinkFrame==90){
				Destroy(blinkObj);
			}
		}
	}
	
	/// <summary>
	/// Zero scale hides the sprite; any id other than -1 shows it again and moves the texture
	/// offset one tile step per id.
	/// </summary>
	private void showBlink(int id){
		blinkObj.transform.localScale = Vector3.zero;
		
		if(id==-1){
			return;
		}
		blinkObj.transform.localScale = new Vector3 (0.008548681f, 0.008548681f, 0.008548681f);
		blinkObj.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.1435546875f * id + 1.0f / 1000, 0.4287109f));
	}
	
	public void open(){
		isOpen = true;
		topAngle_target = 90;
	}
	
	public void shake(float duration){
		_manager.GetComponent<soundScript>().playSound(1);
		isShaking = true;
		shakeTime = duration;
	}
	
	public void blink(){
		isBlink = true;
	}
}
