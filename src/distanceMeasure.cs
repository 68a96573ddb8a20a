/*
 * Adds up how far this object moves each frame, counting from its position at Start, and prints
 * the running total every frame.
 */
using UnityEngine;

public class distanceMeasure : MonoBehaviour
{
	private float distanceTravelled;
	
	private Vector3 lastPosition;
	
	
	void Start ()
	{
		lastPosition = transform.position;
	}
	
	void Update ()
	{
		distanceTravelled += Vector3.Distance(transform.position, lastPosition);
		
		lastPosition = transform.position;
		
		print("Total Distance... "+distanceTravelled);
	}
}
