/*
 * Runs the main menu: it switches between the main, shop and quit panels, lets the player browse
 * five bikes in a loop, buys locked bikes with TOTAL_CASH, and remembers the chosen bike in
 * OPPONENT_CAR. Persistent state lives in PlayerPrefs: SOUND, TOTAL_CASH, the IS_BIKEn_LOCKED
 * flags (set to 1 once a bike is bought) and OPPONENT_CAR, while CurrentActiveBike tracks the bike
 * on display. The EnableBikeN methods are the hub: start-up, navigation and purchase all call
 * them, and they read the lock flag to decide between showing Purchase or Next and whether to
 * store the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Manager_Main_Menu_New : MonoBehaviour {

	public GameObject MainObjects;
	public GameObject ShopObjects;
	public GameObject QuitObjects;

	public Image SoundButtonImage;

	public Sprite SoundOnSprite;
	public Sprite SoundOffSprite;

	
	public bool Main_Objects;
	public bool Shop_Objects;
	public bool Quit_Objects;

	public GameObject Bike1;
	public GameObject Bike2;
	public GameObject Bike3;
	public GameObject Bike4;
	public GameObject Bike5;

	public GameObject Bike1Stats;
	public GameObject Bike2Stats;
	public GameObject Bike3Stats;
	public GameObject Bike4Stats;
	public GameObject Bike5Stats;

	public GameObject Bike2LockText;
	public GameObject Bike3LockText;
	public GameObject Bike4LockText;
	public GameObject Bike5LockText;

	public GameObject PurchaseButton;
	public GameObject NextButton;
	public GameObject InsuffTextObj;

	/// <summary>
	/// Holds 1 to 5 once a bike has been shown and 0 until then; the navigation switches have no
	/// case for 0.
	/// </summary>
	public int CurrentActiveBike;

	public GameObject BikeSwitchEffect1;
	public GameObject BikeSwitchEffect2;
	public GameObject BikeSwitchEffect3;
	public GameObject BikeSwitchEffect4;
	public GameObject BikeSwitchEffect5;
	public GameObject BikeSwitchEffect6;
	public GameObject BikeSwitchEffectCube;
	/// <summary>
	/// Debounce flag for the arrow buttons; FalseDelay clears it 0.5 seconds after a press.
	/// </summary>
	bool delay=false;

	public AudioClip ButtonClickSound;
	public AudioClip SimpleButtonClickSound;


	public Text TotalCashText;

	public GameObject RewardedVideoObjects;
	/// <summary>
	/// Mirrors whether RewardedVideoObjects is active, so that Update can stop Escape from leaving
	/// the shop while that panel is up.
	/// </summary>
	public bool Rewarded_Video_Objects;

	// Use this for initialization
	void Awake () {
	
		// Seeds first-run defaults once, and the FIRST_TIME_ONLY_1 flag keeps later launches from
		// resetting them.
		if (PlayerPrefs.GetInt("FIRST_TIME_ONLY_1",0) == 0)
		{
			PlayerPrefs.SetInt("FIRST_TIME_ONLY_1" , 1);

			PlayerPrefs.SetInt("BOOST_PICKUP_NUMBERS",2);
			PlayerPrefs.SetInt("SLOW_PICKUP_NUMBERS",2);
			PlayerPrefs.SetInt("SOUND", 1);							//just for safety as it checks only 0 and 1
			
		}
	}

	// Use this for initialization
	public camRot CR;
	/// <summary>
	/// Order matters: all panels, bikes and stats are hidden first, then the stored bike is
	/// enabled, so no more than one bike and one stats panel end up visible.
	/// </summary>
	void Start () {
		Time.timeScale = 1f;
		DisableAll();
		// SMO runs through Invoke, so the main panel appears after Start returns rather than
		// inside this call.
		ShowMainObjects();
		DisableAllBikes();
		DisableAllBikesStats();
		ShowAcquiredBike();
		CheckSoundSprite();


		AdsManager.ShowBannerAd();
		AdsManager.ShowAd();
	}


	// Update is called once per frame
	void Update () {

		// Escape opens the quit panel from main and returns from quit or shop to main, but in the
		// shop it is ignored while the rewarded-video panel is open.
		if (Input.GetKeyDown( "escape" ))
		{
			if (Main_Objects)
			{
				ShowQuitObjects();
			}
			else 
				if (Shop_Objects)
			{
				if (!Rewarded_Video_Objects)
				{
					ShowMainObjects();
				}
			}
			else if (Quit_Objects)
			{
				ShowMainObjects();
			}
		}


		// Refreshed every frame so purchases and video rewards show up without an explicit refresh
		// call.
		TotalCashText.text = "$" + PlayerPrefs.GetInt("TOTAL_CASH" , 0);
	}

	public void EnableRewardedVideoObjects()
	{
		RewardedVideoObjects.SetActive(true);
		Rewarded_Video_Objects = true;
	}
	
	public void DisableRewardedVideoObjects()
	{
		RewardedVideoObjects.SetActive(false);
		Rewarded_Video_Objects = false;
	}

	public void PlayRewardedVideo()
	{
		// Both callbacks close the rewarded-video panel; only the success callback grants cash
		// through AddCash.
		AdsManager.ShowRewardAd(string.Empty, () => {
			Debug.Log("Video completed. User rewarded  credits.");
			AddCash();
			DisableRewardedVideoObjects();
		}, () => {
			DisableRewardedVideoObjects();
			Debug.LogError("Video failed to show.");
		});
	}

	public void shareBT()
	{
		AdsManager.ShowRate();
	}
	
	public void moreBT()
	{
		AdsManager.ShowMore();
	}


	public void AddCash()
	{
		// Each reward adds 3000, so 12000 becomes 15000, which is enough for bike 2.
		PlayerPrefs.SetInt("TOTAL_CASH" , PlayerPrefs.GetInt("TOTAL_CASH" , 0) + 3000);
	}




	/// <summary>
	/// A SOUND value other than 0 or 1 leaves the current sprite in place.
	/// </summary>
	public void CheckSoundSprite()
	{
		if (PlayerPrefs.GetInt("SOUND" , 0) == 1)
		{
			SoundButtonImage.sprite = SoundOnSprite;
		}
		else if (PlayerPrefs.GetInt("SOUND" , 0) == 0)
		{
			SoundButtonImage.sprite = SoundOffSprite;
		}
	}

	public void PlayButtonClickSound()
	{
		// Plays only when SOUND is 1, at the main camera's position and volume 0.6;
		// PlayClipAtPoint creates its own temporary source, so this object needs no AudioSource.
		if (PlayerPrefs.GetInt("SOUND" , 0) == 1)
		{
		AudioSource.PlayClipAtPoint(ButtonClickSound , Camera.main.transform.position , 0.6f);
		}
	}

	public void PlaySimpleButtonClickSound()
	{
		if (PlayerPrefs.GetInt("SOUND" , 0) == 1)
		{
		AudioSource.PlayClipAtPoint(SimpleButtonClickSound , Camera.main.transform.position , 0.6f);
		}
	}


	public void DisableAllBikesStats()
	{
		Bike1Stats.SetActive(false);	
		Bike2Stats.SetActive(false);	
		Bike3Stats.SetActive(false);	
		Bike4Stats.SetActive(false);	
		Bike5Stats.SetActive(false);
	}
	
	public void ShowBike1Stats()
	{
		Bike1Stats.SetActive(true);	
		Bike2Stats.SetActive(false);	
		Bike3Stats.SetActive(false);	
		Bike4Stats.SetActive(false);	
		Bike5Stats.SetActive(false);
	}
	
	public void ShowBike2Stats()
	{
		Bike1Stats.SetActive(false);	
		Bike2Stats.SetActive(true);	
		Bike3Stats.SetActive(false);	
		Bike4Stats.SetActive(false);	
		Bike5Stats.SetActive(false);
	}
	
	public void ShowBike3Stats()
	{
		Bike1Stats.SetActive(false);	
		Bike2Stats.SetActive(false);	
		Bike3Stats.SetActive(true);	
		Bike4Stats.SetActive(false);	
		Bike5Stats.SetActive(false);
	}
	
	public void ShowBike4Stats()
	{
		Bike1Stats.SetActive(false);	
		Bike2Stats.SetActive(false);	
		Bike3Stats.SetActive(false);	
		Bike4Stats.SetActive(true);	
		Bike5Stats.SetActive(false);
	}
	
	public void ShowBike5Stats()
	{
		Bike1Stats.SetActive(false);	
		Bike2Stats.SetActive(false);	
		Bike3Stats.SetActive(false);	
		Bike4Stats.SetActive(false);	
		Bike5Stats.SetActive(true);
	}

	/// <summary>
	/// Bike 1 has no lock text, so these methods cover only bikes 2 to 5.
	/// </summary>
	public void DisableAllBikeLockText()
	{
		Bike2LockText.SetActive(false);
		Bike3LockText.SetActive(false);
		Bike4LockText.SetActive(false);
		Bike5LockText.SetActive(false);
	}

	public void ShowBike2LockText()
	{
		Bike2LockText.SetActive(true);
		Bike3LockText.SetActive(false);
		Bike4LockText.SetActive(false);
		Bike5LockText.SetActive(false);
	}

	public void ShowBike3LockText()
	{
		Bike2LockText.SetActive(false);
		Bike3LockText.SetActive(true);
		Bike4LockText.SetActive(false);
		Bike5LockText.SetActive(false);
	}

	public void ShowBike4LockText()
	{
		Bike2LockText.SetActive(false);
		Bike3LockText.SetActive(false);
		Bike4LockText.SetActive(true);
		Bike5LockText.SetActive(false);
	}

	public void ShowBike5LockText()
	{
		Bike2LockText.SetActive(false);
		Bike3LockText.SetActive(false);
		Bike4LockText.SetActive(false);
		Bike5LockText.SetActive(true);
	}
	

	public void QuitApplication()
	{
		Application.Quit();
	}

	/// <summary>
	/// Toggles SOUND between 1 and 0 and updates the icon to match; any other stored value makes
	/// the click do nothing.
	/// </summary>
	public void OnSoundButtonClick()
	{
		if (PlayerPrefs.GetInt("SOUND" , 0) == 1)
		{
			PlayerPrefs.SetInt("SOUND", 0);
			SoundButtonImage.sprite = SoundOffSprite;
		}
		else if (PlayerPrefs.GetInt("SOUND" , 0) == 0)
		{
			PlayerPrefs.SetInt("SOUND", 1);
			SoundButtonImage.sprite = SoundOnSprite;
		}


	}


	/// <summary>
	/// Waits 0.5 seconds of scaled time, then loads LevelSelection with a blocking load.
	/// </summary>
	public void Next()
	{
		Invoke("LoadLevelSelectionScene" , 0.5f);
	}

	public void LoadLevelSelectionScene()
	{
		Application.LoadLevel("LevelSelection");

	}


	public void DisableAll()
	{
		Main_Objects = false;
		Shop_Objects = false;
		Quit_Objects = false;
		
		
		
		MainObjects.SetActive(false);
		ShopObjects.SetActive(false);
		QuitObjects.SetActive(false);
	}


	/// <summary>
	/// Both entry points defer SMO through Invoke, one with no delay and one with a 0.5-second
	/// delay.
	/// </summary>
	public void ShowMainObjects()
	{
		Invoke("SMO",0f);
	}

	public void ShowMainObjectsWithDelay()
	{
		Invoke("SMO",0.5f);
	}
	public void SMO()
	{
		Main_Objects = true;
		Shop_Objects = false;
		Quit_Objects = false;
		
		
		
		MainObjects.SetActive(true);
		ShopObjects.SetActive(false);
		QuitObjects.SetActive(false);


		// CR may be unassigned; CanTouch is set true only while the shop panel is showing.
		if (CR != null)
		CR.CanTouch = false;
	}

	public void ShowShop()
	{
		Invoke("ShowShopObjects",0.1f);
	}
	void ShowShopObjects()
	{
			Main_Objects = false;
			Shop_Objects = true;
			Quit_Objects = false;
		
		
		
		MainObjects.SetActive(false);
		ShopObjects.SetActive(true);
		QuitObjects.SetActive(false);

		if (CR != null)
		CR.CanTouch = true;
	}
	
	void ShowQuitObjects()
	{
		Main_Objects = false;
		Shop_Objects = false;
		Quit_Objects = true;



		MainObjects.SetActive(false);
		ShopObjects.SetActive(false);
		QuitObjects.SetActive(true);
		if (CR != null)
		CR.CanTouch=false;
	}






	/// <summary>
	/// Prices are 15000 for bike 2, 50000 for bike 3, 100000 for bike 4 and 120000 for bike 5. With
	/// TOTAL_CASH at 20000, buying bike 2 leaves 5000, sets IS_BIKE2_LOCKED to 1 and reruns
	/// EnableBike2, which now takes the owned branch and stores OPPONENT_CAR 2. For bike 1, or when
	/// no bike has been shown yet, it only prints an error.
	/// </summary>
	public void OnPurchaseButtonClick()
	{
		switch (CurrentActiveBike)
		{
		case 0:
			print("Error");
			break;
		case 1:
			print("Error");
			break;
		case 2:
			print("purchase bike2");
			
			if (PlayerPrefs.GetInt("TOTAL_CASH" , 0) >= 15000)
			{
				PlayerPrefs.SetInt("TOTAL_CASH" , PlayerPrefs.GetInt("TOTAL_CASH" , 0) - 15000);
				PlayerPrefs.SetInt("IS_BIKE2_LOCKED" , 1);
				EnableBike2();
			}
			else 
			{
				print("insufficient cash");
				// Turning the message off and then on makes it go through OnEnable again, so a
				// repeated tap restarts it even while it is already visible.
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive(true);
			}
			
			
			break;
		case 3:
			print("purchase bike3");
			
			if (PlayerPrefs.GetInt("TOTAL_CASH" , 0) >= 50000)
			{
				PlayerPrefs.SetInt("TOTAL_CASH" , PlayerPrefs.GetInt("TOTAL_CASH" , 0) - 50000);
				PlayerPrefs.SetInt("IS_BIKE3_LOCKED" , 1);
				EnableBike3();
			}
			else 
			{
				print("insufficient cash");
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive(true);
			}
			break;
		case 4:
			print("purchase bike4");
			
			if (PlayerPrefs.GetInt("TOTAL_CASH" , 0) >= 100000)
			{
				PlayerPrefs.SetInt("TOTAL_CASH" , PlayerPrefs.GetInt("TOTAL_CASH" , 0) - 100000);
				PlayerPrefs.SetInt("IS_BIKE4_LOCKED" , 1);
				EnableBike4();
			}
			else 
			{
				print("insufficient cash");
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive(true);
			}
			break;
		case 5:
			print("purchase bike5");
			
			if (PlayerPrefs.GetInt("TOTAL_CASH" , 0) >= 120000)
			{
				PlayerPrefs.SetInt("TOTAL_CASH" , PlayerPrefs.GetInt("TOTAL_CASH" , 0) - 120000);
				PlayerPrefs.SetInt("IS_BIKE5_LOCKED" , 1);
				EnableBike5();
			}
			else 
			{
				print("insufficient cash");
				InsuffTextObj.SetActive(false);
				InsuffTextObj.SetActive(true);
			}
			break;
		}
	}

	
	public void DisableAllBikes()
	{
		Bike1.SetActive(false);
		Bike2.SetActive(false);
		Bike3.SetActive(false);
		Bike4.SetActive(false);
		Bike5.SetActive(false);
	}

	/// <summary>
	/// Restores the stored selection: 0 (never chosen) and 1 both show bike 1, while a value
	/// outside 0 to 5 enables nothing and leaves every bike hidden after DisableAllBikes.
	/// </summary>
	public void ShowAcquiredBike()
	{
		switch (PlayerPrefs.GetInt("OPPONENT_CAR", 0))
		{
		case 0:
			EnableBike1();
			break;
		case 1:
			EnableBike1();
			break;
		case 2:
			EnableBike2();
			break;
		case 3:
			EnableBike3();
			break;
		case 4:
			EnableBike4();
			break;
		case 5:
			EnableBike5();
			break;
		}
	}

	void FalseDelay()
	{
		delay=false;
	}



	/// <summary>
	/// Cycles forward from 1 through 5 and wraps back to 1; the delay flag drops presses that come
	/// within 0.5 seconds of the previous one.
	/// </summary>
	public void OnRightNavigatonButtonClicked()
	{
		if(!delay)
		{
			delay=true;
			Invoke("FalseDelay" , 0.5f);
			switch (CurrentActiveBike)
			{
			case 1:
				EnableBike2();
				break;
			case 2:
				EnableBike3();
				break;
			case 3:
				EnableBike4();
				break;
			case 4:
				EnableBike5();
				break;
				
			case 5:
				EnableBike1();
				break;
			}
			
			// Random.Range with int bounds excludes the upper value, so it picks 1 to 6, one value
			// per effect prefab, and spawns that effect at the cube's position.
			switch(Random.Range(1,7))
			{
			case 1:
				Instantiate(BikeSwitchEffect1, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 2:
				Instantiate(BikeSwitchEffect2, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 3:
				Instantiate(BikeSwitchEffect3, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 4:
				Instantiate(BikeSwitchEffect4, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 5:
				Instantiate(BikeSwitchEffect5, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 6:
				Instantiate(BikeSwitchEffect6, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			}
		}

	}




	public void OnLeftNavigatonButtonClicked()
	{
		if(!delay)
		{
			delay=true;
			Invoke("FalseDelay" , 0.5f);
			// Mirrors the right button: 1 wraps to 5, and every other bike steps back by one.
			switch (CurrentActiveBike)
			{
			case 1:
				EnableBike5();
				break;
			case 2:
				EnableBike1();
				break;
			case 3:
				EnableBike2();
				break;
			case 4:
				EnableBike3();
				break;
			case 5:
				EnableBike4();
				break;
			}
			
			switch(Random.Range(1,7))
			{
			case 1:
				Instantiate(BikeSwitchEffect1, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 2:
				Instantiate(BikeSwitchEffect2, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 3:
				Instantiate(BikeSwitchEffect3, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 4:
				Instantiate(BikeSwitchEffect4, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 5:
				Instantiate(BikeSwitchEffect5, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			case 6:
				Instantiate(BikeSwitchEffect6, BikeSwitchEffectCube.transform.position, Quaternion.identity);
				break;
			}
		}
			
	}
	
	/// <summary>
	/// Bike 1 has no lock flag, so showing it always stores it as the selection and shows Next.
	/// </summary>
	public void EnableBike1()
	{
		CurrentActiveBike = 1;
		Bike1.SetActive(true);
		Bike2.SetActive(false);
		Bike3.SetActive(false);
		Bike4.SetActive(false);
		Bike5.SetActive(false);
		
		ShowBike1Stats();
		
		DisableAllBikeLockText();
		
		PlayerPrefs.SetInt("OPPONENT_CAR", 1);
		
		NextButton.SetActive(true);
		PurchaseButton.SetActive(false);
	}
	
	public void EnableBike2()
	{
		CurrentActiveBike = 2;
		Bike1.SetActive(false);
		Bike2.SetActive(true);
		Bike3.SetActive(false);
		Bike4.SetActive(false);
		Bike5.SetActive(false);
		
		ShowBike2Stats();
		
		// Only an owned bike (flag 1) is written to OPPONENT_CAR, so viewing a locked bike leaves
		// the previous selection stored. A flag value other than 0 or 1 changes neither the
		// buttons nor the lock text.
		if (PlayerPrefs.GetInt("IS_BIKE2_LOCKED" , 0) == 0)
		{
			ShowBike2LockText();
			
			NextButton.SetActive(false);
			PurchaseButton.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("IS_BIKE2_LOCKED" , 0) == 1)
		{
			DisableAllBikeLockText(); 
			
			PlayerPrefs.SetInt("OPPONENT_CAR" , 2);
			
			NextButton.SetActive(true);
			PurchaseButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same lock handling as EnableBike2, keyed on IS_BIKE3_LOCKED.
	/// </summary>
	public void EnableBike3()
	{
		CurrentActiveBike = 3;
		Bike1.SetActive(false);
		Bike2.SetActive(false);
		Bike3.SetActive(true);
		Bike4.SetActive(false);
		Bike5.SetActive(false);
		
		ShowBike3Stats();
		
		if (PlayerPrefs.GetInt("IS_BIKE3_LOCKED" , 0) == 0)
		{
			ShowBike3LockText();
			
			NextButton.SetActive(false);
			PurchaseButton.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("IS_BIKE3_LOCKED" , 0) == 1)
		{
			DisableAllBikeLockText(); 
			
			PlayerPrefs.SetInt("OPPONENT_CAR" , 3);
			
			NextButton.SetActive(true);
			PurchaseButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same lock handling as EnableBike2, keyed on IS_BIKE4_LOCKED.
	/// </summary>
	public void EnableBike4()
	{
		CurrentActiveBike = 4;
		Bike1.SetActive(false);
		Bike2.SetActive(false);
		Bike3.SetActive(false);
		Bike4.SetActive(true);
		Bike5.SetActive(false);
		
		ShowBike4Stats();
		
		if (PlayerPrefs.GetInt("IS_BIKE4_LOCKED" , 0) == 0)
		{
			ShowBike4LockText();
			
			NextButton.SetActive(false);
			PurchaseButton.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("IS_BIKE4_LOCKED" , 0) == 1)
		{
			DisableAllBikeLockText(); 
			
			PlayerPrefs.SetInt("OPPONENT_CAR" , 4);
			
			NextButton.SetActive(true);
			PurchaseButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same lock handling as EnableBike2, keyed on IS_BIKE5_LOCKED.
	/// </summary>
	public void EnableBike5()
	{
		CurrentActiveBike = 5;
		Bike1.SetActive(false);
		Bike2.SetActive(false);
		Bike3.SetActive(false);
		Bike4.SetActive(false);
		Bike5.SetActive(true);
		
		ShowBike5Stats();
		
		if (PlayerPrefs.GetInt("IS_BIKE5_LOCKED" , 0) == 0)
		{
			ShowBike5LockText();
			
			NextButton.SetActive(false);
			PurchaseButton.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("IS_BIKE5_LOCKED" , 0) == 1)
		{
			DisableAllBikeLockText(); 
			
			PlayerPrefs.SetInt("OPPONENT_CAR" , 5);
			
			NextButton.SetActive(true);
			PurchaseButton.SetActive(false);
		}
	}
	
}
