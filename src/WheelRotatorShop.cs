/*
 * Spins a tyre about its local X axis by TyreSpeed degrees every frame. PlayTyreRotatingAnim stops
 * the Animation component first, so the TyreRotAnim clip restarts from the beginning.
 */
using UnityEngine;

public class WheelRotatorShop : MonoBehaviour
{   
	public float TyreSpeed;
	
	public bool CanRotate;
	
	public void PlayTyreRotatingAnim()
	{
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play("TyreRotAnim");	
	}
	
	void Awake()
	{
		CanRot();
	}

    void Update()
    {
        transform.Rotate(new Vector3(TyreSpeed, 0, 0));
    }
	
	void CanRot()
	{
		CanRotate = true;
	}
	
	void CantRot()
	{
		CanRotate = false;
	}
}
