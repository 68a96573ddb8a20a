using UnityEngine;

public class SwipeCS_Tutorial : MonoBehaviour {

	// The help step on screen; 0 when none shows.
	public int HelpNumber;
}
