/*
 * Drives the in-game screens: each Show method activates one of six UI groups, hides the other
 * five, and sets the matching bool flag so Update can route the Escape key. Each Show method also
 * sets Time.timeScale, writes IS_PAUSED to PlayerPrefs, and shows or hides ads through AdsManager.
 * Scene changes go through LoadLevelAsyn, which keeps the AsyncOperation that Update polls to
 * write load progress into LoadingText.
 */
using UnityEngine;
using UnityEngine.UI;


public class Game_Manager_CS : MonoBehaviour {

	public GameObject PlayScreenObjects;
	public GameObject PauseScreenObjects;
	public GameObject LevelCompleteObjects;
	public GameObject LevelFailedObjects;
	public GameObject ReviveObjects;
	public GameObject InAppObjects;

	public bool Play_Screen;
	public bool Pause_Screen;
	public bool Level_Complete_Screen;
	public bool Level_Failed_Screen;
	public bool Revive_Screen;
	public bool In_App_Screen;



	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
	// Keeps the device screen from dimming during play.
	Screen.sleepTimeout = SleepTimeout.NeverSleep;

		ShowPlayScreenObjects();
		// Per-run cash starts from zero every time this scene starts.
		PlayerPrefs.SetInt("CURRENT_CASH" , 0);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape toggles between play and pause and closes the in-app screen back to play; on the
		// level complete, level failed and revive screens it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (Play_Screen)
			{
				ShowPauseScreenObjects();
			}
			else 
				if (Pause_Screen)
			{
				ShowPlayScreenObjects();
			}
			else 
				if (In_App_Screen)
			{
				ShowPlayScreenObjects();
			}
		}
		
		
		if (loading_obj!=null)
		{
			if (!loading_obj.isDone)
			{
				// A progress of 0.456 shows as "45%", because the int cast truncates rather than
				// rounds.
				LoadingText.text=string.Empty+(int)(loading_obj.progress*100)+"%";
			}
			else
			{
				// Dropping the reference stops the per-frame polling once loading has finished.
				loading_obj=null;
			}
		}



		
	}




	public void ShowPlayScreenObjects()
	{
		// MOTION_BLUR takes precedence: if both it and SLOW_EFFECT are 1, play resumes at full
		// speed, and SLOW_EFFECT alone resumes it at half speed.
		if (PlayerPrefs.GetInt("MOTION_BLUR" ,0) == 1)
		{
			Time.timeScale = 1f;
		}
		else
			if (PlayerPrefs.GetInt("SLOW_EFFECT" ,0) == 1)
		{
			Time.timeScale = 0.5f;
		}
		else
		{
			Time.timeScale = 1f;
		}
		// OpenInAppInGamePlay will not open the in-app screen unless this flag is 0.
		PlayerPrefs.SetInt("IS_PAUSED" , 0);
		
		Play_Screen = true;
		Pause_Screen =false;
		Level_Complete_Screen =false;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = false;
		
		
		PlayScreenObjects.SetActive(true);
		PauseScreenObjects.SetActive(false);
		LevelCompleteObjects.SetActive(false);
		LevelFailedObjects.SetActive(false);
		ReviveObjects.SetActive(false);
		InAppObjects.SetActive(false);


		AdsManager.HideAdMobBanner();
	}
	
	public void ShowPauseScreenObjects()
	{
		Time.timeScale = 0f;

		PlayerPrefs.SetInt("IS_PAUSED" , 1);
		
		Play_Screen = false;
		Pause_Screen =true;
		Level_Complete_Screen =false;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = false;
		
		
		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(true);
		LevelCompleteObjects.SetActive(false);
		LevelFailedObjects.SetActive(false);
		ReviveObjects.SetActive(false);
		InAppObjects.SetActive(false);




		AdsManager.ShowBannerAd();
		AdsManager.ShowAd();

	}

	/// <summary>
	/// Invoked 5 seconds after the level complete or level failed screen opens, freezing the game
	/// behind that screen.
	/// </summary>
	void time0()
	{
		Time.timeScale = 0f;
	}
	
	public void ShowLevelCompleteObjects()
	{
		// Time must run at scale 1 here because Invoke counts scaled time, so with timeScale 0 the
		// 5-second call to time0 would never fire.
		Time.timeScale =1f;
		Invoke("time0", 5f);
		PlayerPrefs.SetInt("IS_PAUSED" , 1);
		
		Play_Screen = false;
		Pause_Screen =false;
		Level_Complete_Screen =true;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = false;
		
		
		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(false);
		LevelCompleteObjects.SetActive(true);
		LevelFailedObjects.SetActive(false);
		ReviveObjects.SetActive(false);
		InAppObjects.SetActive(false);


		// Completing a level writes 1 to the next level's flag; Level5 and any other scene write
		// nothing.
		if(Application.loadedLevelName == "Level1")
		{
			PlayerPrefs.SetInt ("IS_LEVEL2_LOCKED" , 1);
		}
		else if(Application.loadedLevelName == "Level2")
		{
			PlayerPrefs.SetInt ("IS_LEVEL3_LOCKED" , 1);
		}
		else if(Application.loadedLevelName == "Level3")
		{
			PlayerPrefs.SetInt ("IS_LEVEL4_LOCKED" , 1);
		}
		else if(Application.loadedLevelName == "Level4")
		{
			PlayerPrefs.SetInt ("IS_LEVEL5_LOCKED" , 1);
		}


		AdsManager.ShowBannerAd();
		AdsManager.ShowAd();
	}
	
	public void ShowLevelFailedObjects()
	{
		Time.timeScale = 1f;
		Invoke("time0", 5f);
		PlayerPrefs.SetInt("IS_PAUSED" , 1);
		
		Play_Screen = false;
		Pause_Screen =false;
		Level_Complete_Screen =false;
		Level_Failed_Screen = true;
		Revive_Screen = false;
		In_App_Screen = false;
		
		
		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(false);
		LevelCompleteObjects.SetActive(false);
		LevelFailedObjects.SetActive(true);
		ReviveObjects.SetActive(false);
		InAppObjects.SetActive(false);


		AdsManager.ShowBannerAd();
		AdsManager.ShowAd();
	}
	
	public void ShowReviveObjects()
	{
		Time.timeScale = 0f;
		PlayerPrefs.SetInt("IS_PAUSED" , 1);
		
		Play_Screen = false;
		Pause_Screen =false;
		Level_Complete_Screen =false;
		Level_Failed_Screen = false;
		Revive_Screen = true;
		In_App_Screen = false;
		
		
		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(false);
		LevelCompleteObjects.SetActive(false);
		LevelFailedObjects.SetActive(false);
		ReviveObjects.SetActive(true);
		InAppObjects.SetActive(false);



		AdsManager.HideAdMobBanner();
	}


	public void OpenInAppInGamePlay()
	{
		// Opens only when the start-up animation, motion blur, slow effect and pause flags are all
		// 0; otherwise the call is ignored.
		if (PlayerPrefs.GetInt("Playing_Start_Up_Animation",0) == 0 &&
			PlayerPrefs.GetInt("MOTION_BLUR",0) == 0 &&
			PlayerPrefs.GetInt("SLOW_EFFECT",0) == 0 &&
			PlayerPrefs.GetInt("IS_PAUSED",0) == 0)
		{
			ShowInAppObjects();
		}
	}



	public void ShowInAppObjects()
	{
		Time.timeScale = 0f;
		PlayerPrefs.SetInt("IS_PAUSED" , 1);

		Play_Screen = false;
		Pause_Screen =false;
		Level_Complete_Screen =false;
		Level_Failed_Screen = false;
		Revive_Screen = false;
		In_App_Screen = true;


		PlayScreenObjects.SetActive(false);
		PauseScreenObjects.SetActive(false);
		LevelCompleteObjects.SetActive(false);
		LevelFailedObjects.SetActive(false);
		ReviveObjects.SetActive(false);
		InAppObjects.SetActive(true);

		if (PlayerPrefs.GetInt("CAN_SHOW_ADS",0) == 0)
		{
		}
	}


	/// <summary>
	/// Null unless a load is in progress; Update reads it every frame.
	/// </summary>
	AsyncOperation loading_obj = null;
	public Text LoadingText =null;
	public GameObject LoadingObjects=null;
	/// <summary>
	/// Starts the load without waiting for it and shows the loading UI, while Update keeps the
	/// progress text current.
	/// </summary>
	public void LoadLevelAsyn(string name)
	{
		loading_obj=Application.LoadLevelAsync(name);

		LoadingObjects.active=true;
	}

	public void LoadLevelSelectionScene()
	{
		LoadLevelAsyn("LevelSelection");
	}
	
	public void LoadMenuScene()
	{
		LoadLevelAsyn("Menu");
	}




	public void LoadLevel1()
	{
		LoadLevelAsyn("Level1");
	}
	
	public void LoadLevel2()
	{
		LoadLevelAsyn("Level2");
	}
	
	public void LoadLevel3()
	{
		LoadLevelAsyn("Level3");
	}
	
	public void LoadLevel4()
	{
		LoadLevelAsyn("Level4");
	}

	public void LoadLevel5()
	{
		LoadLevelAsyn("Level5");
	}



}
