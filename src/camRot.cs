using UnityEngine;

public class camRot : MonoBehaviour {

	// Camera touch is on only while the shop shows.
	public bool CanTouch;
}
