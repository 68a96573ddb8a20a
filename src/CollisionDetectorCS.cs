/*
 * Holds two public numbers, a hit limit and hits taken, and runs no code of its own.
 */
using UnityEngine;

public class CollisionDetectorCS : MonoBehaviour {

	public float MaxCarHitValue;
	public float CarHitValue;
}
