/*
 * Plays one randomly chosen start-up camera animation on this object's Animation component and,
 * when the saved SOUND setting is 1, schedules two voice clips by activating and later
 * deactivating their GameObjects. It holds the Playing_Start_Up_Animation preference at 1 for four
 * seconds, after which StartUpAnimComplete resets it to 0.
 */
using UnityEngine;

public class StartUpAnimationPlayer : MonoBehaviour 
{	
	public GameObject GetReadyAudio;
	public GameObject LetsStartAudio;
	
	void DisGetReadyAudio()
	{
		GetReadyAudio.SetActive(false);
	}
	
	void PlayGetReadyAudio()
	{
		GetReadyAudio.SetActive(true);
	}
	
	void DisLetsStartAudio()
	{
		LetsStartAudio.SetActive(false);
	}
	
	void PlayLetsStartAudio()
	{
		LetsStartAudio.SetActive(true);
	}
	
	void StartUpAnimComplete()
	{
		PlayerPrefs.SetInt("Playing_Start_Up_Animation", 0);
	}
	
	void Start ()
	{
		if(PlayerPrefs.GetInt("SOUND", 0) == 1)
		{
			// Methods are scheduled by name, so renaming them breaks these Invoke calls; the two
			// clips overlap between 2.3 and 2.5 seconds.
			Invoke("PlayGetReadyAudio", 0.3f);
			Invoke("DisGetReadyAudio", 2.5f);
		}
		
		if(PlayerPrefs.GetInt("SOUND", 0) == 1)
		{
			Invoke("PlayLetsStartAudio", 2.3f);
			Invoke("DisLetsStartAudio", 5f);
		}
		
		PlayRandomAnimation();
		
		PlayerPrefs.SetInt("Playing_Start_Up_Animation", 1);
		Invoke("StartUpAnimComplete", 4f);
	}
	
	void PlayRandomAnimation()
	{
		int RandomAnimationID;
		
		// The integer Range excludes its upper bound, so IDs 3 through 9 are drawn and each maps
		// to exactly one case.
		RandomAnimationID = Random.Range(3,10);
		
		switch(RandomAnimationID)
		{
			case 3:
			GetComponent<Animation>().CrossFade("StartCamAnim3", 0.01f);
			break;
			
			case 4:
			GetComponent<Animation>().CrossFade("StartCamAnim9", 0.01f);
			break;
			
			case 5:
			GetComponent<Animation>().CrossFade("StartCamAnim10", 0.01f);
			break;
			
			case 6:
			GetComponent<Animation>().CrossFade("StartCamAnim11", 0.01f);
			break;
			
			case 7:
			GetComponent<Animation>().CrossFade("StartCamAnim12", 0.01f);
			break;
			
			case 8:
			GetComponent<Animation>().CrossFade("StartCamAnim13", 0.01f);
			break;
			
			case 9:
			GetComponent<Animation>().CrossFade("StartCamAnim15", 0.01f);
			break;
		}
	}
}
