/*
 * Switches the tutorial among play, pause and completion screens by toggling three object groups,
 * keeping the matching bool flags, Time.timeScale and the IS_PAUSED preference in step. Escape
 * flips between play and pause, and the completion screen ignores it. Scene loads run
 * asynchronously, and Update writes their percentage into LoadingText until the operation reports
 * done.
 */
using UnityEngine;

public class TutorialManagerNew : MonoBehaviour {

	public SwipeCS_Tutorial SCST;
	
	public GameObject PlayScreenObjects;
	public GameObject PauseScreenObjects;
	public GameObject TutorialCompleteObjects;

	public bool Play_Screen;
	public bool Pause_Screen;
	public bool Tutorial_Complete_Screen;
	
	AsyncOperation loading_obj;

	public UnityEngine.UI.Text LoadingText;
    public GameObject LoadingObjects;


	void Start ()
	{
		ShowPlayScreenObjects();
		
		AdsManager.HideAdMobBanner();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(Play_Screen)
			{
				ShowPauseScreenObjects();
			}
			else if(Pause_Screen)
			{
				ShowPlayScreenObjects();
			}
		}
		
		
		// if we can load then update bar
		if(loading_obj != null)
		{
			if(!loading_obj.isDone)
			{
				// For example, progress 0.457 becomes 45.7, which the int cast truncates to "45%".
				LoadingText.text = ""+(int)(loading_obj.progress*100) +"%";
			}
			else
			{
				loading_obj = null;
			}
		}
	}
	
	public void ShowPlayScreenObjects()
	{
		// The first matching setting wins: motion blur forces normal speed, slow effect gives half
		// speed, and only otherwise do help steps 1 to 3 freeze time.
		if(PlayerPrefs.GetInt("MOTION_BLUR", 0) == 1)
		{
			Time.timeScale = 1;
		}
		else if(PlayerPrefs.GetInt("SLOW_EFFECT", 0) == 1)
		{
			Time.timeScale = 0.5f;
		}
		else if(SCST.HelpNumber == 1 || SCST.HelpNumber == 2 || SCST.HelpNumber == 3)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
		
		
		PlayerPrefs.SetInt("IS_PAUSED", 0);
		
		Play_Screen = true;
		Pause_Screen = false;
		Tutorial_Complete_Screen = false;
		
		
		PlayScreenObjects.SetActive(true);
		PauseScreenObjects.SetActive(false);
		TutorialCompleteObjects.SetActive(false);
	}
	
	public void ShowPauseScreenObjects()
	{
		Time.timeScale = 0;
		
		PlayerPrefs.SetInt("IS_PAUSED", 1);
		
		
		Play_Screen = false;
		Pause_Screen = true;
		Tutorial_Complete_Screen = false;
		
		
		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(true);
		TutorialCompleteObjects.SetActive(false);
	}
	
	public void time0()
	{
		Time.timeScale = 0;
	}
	
	public void ShowTutorialCompleteObjects()
	{
		// normal time
		Time.timeScale = 1;
		
		// invoke the time0 function to make it go low
		Invoke("time0", 0f);
		
		PlayerPrefs.SetInt("IS_PAUSED", 1);
		
		
		Play_Screen = false;
		Pause_Screen = false;
		Tutorial_Complete_Screen = true;
		
		
		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(false);
		TutorialCompleteObjects.SetActive(true);
	}
	
	public void LoadLevelAsyn(string name)
	{
		// Only the latest operation is tracked; Update clears it once isDone is true, which ends
		// the percentage updates.
		loading_obj = Application.LoadLevelAsync(name);
		LoadingObjects.active = true;
	}
	
	public void LoadLevelSelectionScene()
	{
		LoadLevelAsyn("LevelSelection");
	}
	
	
	public void LoadTutorialLevel()
	{
		LoadLevelAsyn("Level_Tutorial");
	}
	
	public void LoadLevel1()
	{
		LoadLevelAsyn("Level1");
	}
}
