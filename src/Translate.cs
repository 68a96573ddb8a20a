/*
 * Rotates and moves this object by fixed per-frame amounts in local space, but only while the time
 * scale is exactly 1 and IS_PAUSED is 0, so a time scale of 0.5 stops it.
 */
using UnityEngine;

public class Translate : MonoBehaviour
{   
	public float RotationSpeedX;
    public float RotationSpeedY;
    public float RotationSpeedZ;

    public float TranslationSpeedX;
    public float TranslationSpeedY;
    public float TranslationSpeedZ;

    void Update()
    {
		if(Time.timeScale == 1 && PlayerPrefs.GetInt("IS_PAUSED", 0) == 0)
		{
        transform.Rotate(new Vector3(RotationSpeedX, RotationSpeedY, RotationSpeedZ));

        transform.Translate(new Vector3(TranslationSpeedX, TranslationSpeedY, TranslationSpeedZ));
		}
    }
}
