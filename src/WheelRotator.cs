/*
 * Spins a wheel about X by speed/7 degrees per frame; speed starts at the saved PlayerCarSpeed and
 * grows 0.005 per frame up to MaxSpeed.
 */
using UnityEngine;

public class WheelRotator : MonoBehaviour
{   
	float speed;
	
	public float MaxSpeed = 180f;

    void Start()
    {
    	speed = PlayerPrefs.GetFloat("PlayerCarSpeed", 0f);
    }

    void Update()
    {
		if(speed <= MaxSpeed)
		{
			speed += 0.005f;
		}
		
        transform.Rotate(new Vector3(speed/7, 0, 0));
    }
}
