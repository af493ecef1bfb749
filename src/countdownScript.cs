/*
 * Counts down to target once per second, stepping its own now value rather than reading a clock,
 * and opens the live menu when time runs out.
 */
using UnityEngine;
using System;

public class countdownScript : MonoBehaviour {
	public SpriteScript spr;
	public DateTime now;
	public DateTime target;
	private bool isShow;
	private TimeSpan span;
	private float t;

	void Update () {
		if(t>0){
			t-=Time.deltaTime;
			return;
		}
		now = now.AddSeconds(1);
		span = target - now;
		
		if(isShow){
			// A span of 2 days 3 hours prints 2.03:00:00, shown as 2days 03:00:00.
			spr.setText("countdown",span.ToString().Replace(".","days "));
			if(span.TotalSeconds<=0){
				hide();
				gameObject.GetComponent<UIManager_method>().composeLiveMenu(0,true);
			}
		}
		t = 1;
	}
	
	public void show(){
		isShow = true;
		spr.addText ("validating.",360,600, 0, 1.0f, "countdown");
	}
	
	public void hide(){
		isShow = false;
		spr.deleteText("countdown");
	}
}
