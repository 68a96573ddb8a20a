using UnityEngine;
using UnityEngine.UI;

public class HealthPercDisp : MonoBehaviour {

	public Text HealtText;
	public CollisionDetectorCS CDCS;
	float temp;
	float temp2;
	float temp3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// For example, max 200 and hits 50 gives 150 left, which is 75%.
		temp = CDCS.MaxCarHitValue - CDCS.CarHitValue;
		// The result goes below 0% when hits exceed the maximum, and a maximum of 0 gives a
		// non-finite value.
		temp2 = (float)temp/CDCS.MaxCarHitValue *100 ;

		temp3 = Mathf.RoundToInt(temp2);

		HealtText.text = ""+temp3 + "%";
	}
}
