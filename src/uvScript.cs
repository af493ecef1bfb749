/*
 * Sets the main texture offset on this object's own material instance, which renderer.material
 * provides.
 */
using UnityEngine;

public class uvScript : MonoBehaviour {

	public void setUV (float x, float y) {
		
		gameObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2(x, y));
	}
}
