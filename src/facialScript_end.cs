/*
 * Drives 29 blend shapes on a skinned mesh: each frame every weight eases 15% toward its target,
 * and about once per 80 frames a random pick sets one shape to 100 and zeroes the rest.
 */
using UnityEngine;

public class facialScript_end : MonoBehaviour {
	private const int weightCount=29;
	private const float weight=100;
	private liveManager _manager;
	public SkinnedMeshRenderer skin;

	private enum enumFacePattern{
		open=7,close=10, ah=26
	}
	
	private float[] currentWeight=new float[weightCount];
	private float[] targetWeight=new float[weightCount];
	private int f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<weightCount;i++){
			// A shape going from 0 toward 100 reads 15, then 27.75, then about 38.6.
			currentWeight[i]=currentWeight[i]*0.85f+targetWeight[i]*0.15f;
			skin.SetBlendShapeWeight(i,currentWeight[i]);
		}
		
		if(Random.Range (0,80)==0){
			// Open and close each take two of the five cases; index 25 takes one.
			switch(Random.Range(0,5)){
			case 0:
				setTarget ((int)enumFacePattern.open);
				break;
			case 1:
				setTarget ((int)enumFacePattern.close);
				break;
			case 2:
				setTarget (25);
				break;
			case 3:
				setTarget ((int)enumFacePattern.open);
				break;
			case 4:
				setTarget ((int)enumFacePattern.close);
				break;
			}
		}
	}
	
	/// <summary>
	/// An index of -1 only clears all targets; any other index must be below 29.
	/// </summary>
	void setTarget(int index){
		for(int i=0;i<weightCount;i++){
			targetWeight[i]=0;	
		}
		if(index==-1){
			return;
		}
		targetWeight [index] = weight;
	}
}
