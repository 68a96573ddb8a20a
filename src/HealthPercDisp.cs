/*
 * Shows the car's remaining health as a whole-number percentage, recomputed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthPercDisp : MonoBehaviour {

	public Text HealtText;
	public CollisionDetectorCS CDCS;
	float remainingHitValue;
	float healthPercent;
	float roundedHealthPercent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		remainingHitValue = CDCS.MaxCarHitValue - CDCS.CarHitValue;
		// With a maximum of 200 and 50 taken, this gives 150 / 200 * 100 = 75%.
		healthPercent = remainingHitValue/CDCS.MaxCarHitValue *100 ;

		roundedHealthPercent = Mathf.RoundToInt(healthPercent);

		HealtText.text = ""+roundedHealthPercent + "%";
	}
}
