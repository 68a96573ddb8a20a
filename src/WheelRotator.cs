using UnityEngine;

public class WheelRotator : MonoBehaviour
{   
	float temp;
	
	public float MaxSpeed = 180f;

    void Start()
    {
    	temp = PlayerPrefs.GetFloat("PlayerCarSpeed", 0f);
    }

    void Update()
    {
		// Speed grows by 0.005 per frame until it passes MaxSpeed, then holds.
		if(temp <= MaxSpeed)
		{
			temp += 0.005f;
		}
		
        // Dividing by 7 turns a saved speed of 70 into 10 degrees per frame.
        transform.Rotate(new Vector3(temp/7, 0, 0));
    }
}
