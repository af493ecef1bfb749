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

	}
}
