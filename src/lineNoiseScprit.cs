using UnityEngine;

public class lineNoiseScprit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, Random.Range (0.0f, 1.0f)));
	}
}
