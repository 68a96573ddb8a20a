/*
 * Activates ObjectToEnable DelayTime seconds after this component is enabled, and on disable
 * cancels that pending activation and schedules its deactivation.
 */
using UnityEngine;

public class EnableOtherObjectOnEnable : MonoBehaviour
{
	public GameObject ObjectToEnable;

	public float DelayTime=1f;

	void OnEnable()
	{
		Invoke("EnObject", DelayTime);
	}

	void EnObject()
	{
		ObjectToEnable.SetActive(true);
	}

	void OnDisable()
	{
		CancelInvoke("EnObject");
		Invoke("DisObject", 0);
	}


	void DisObject()
	{
		ObjectToEnable.SetActive(false);
	}

}
