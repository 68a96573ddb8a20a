using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Matches the clock in Commands, so a wait of 1.9 s is 57 frames.
	/// </summary>
	const float Step = 1f / 30;

	// Each test is a new run of the game: nothing saved, no scene, the ad SDKs not yet started.
	public GameTests()
	{
		Engine.Reset();
		// Reset leaves registered builders in place; registering again maps every scene name to
		// the same builders.
		Scenes.Register();
		NewSession();
		// Both of these are static and some facts change them, so each fact starts with ads on and
		// no video ready.
		AdsManager.isEnabled = true;
		Advertisement.nextResult = null;
	}

	static void NewSession()
	{
		// The private static flag is cleared by reflection so that the next InitiateAds starts the
		// SDKs as a new launch would; AdRotationStartsAtMinusOneAndWrapsAfterFour uses this to
		// begin a second session partway through.
		typeof(AdsManager).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	static void Wait(float seconds)
	{
		// Unlike the wait in Commands, this loop ignores Engine.Quit; Wait(0.07f) rounds 2.1 down
		// to 2 frames, and Wait(2 * Step) is exactly 2.
		for (int frames = (int)Math.Round(seconds * 30); frames > 0; frames--)
			Engine.Frame(Step);
	}

	static void Escape()
	{
		Engine.Press(KeyCode.Escape);
		// The key is held for this frame only, because Frame clears keys at its end.
		Engine.Frame(Step);
	}

	// From the splash to the menu and on to the scene, as a player gets there; the scene has run one frame.
	static void Play(string scene)
	{
		Application.LoadLevel("Loading");
		// Four seconds, or 120 frames, covers the splash, which the first fact shows reaching the
		// menu by about 3.5 s.
		Wait(4);
		if (scene == "Menu")
			return;
		Application.LoadLevel(scene);
		// One frame runs the new scene's Start methods before the fact looks at it.
		Engine.Frame(Step);
	}

	static T Find<T>() where T : Component
	{
		// Gives null when the scene has no such component.
		return (T)Engine.Find(typeof(T));
	}

	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			// The console is restored in finally, so an assert that fails inside the action still
			// leaves printing working for later facts.
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void SplashStartsTheAdsOnceShowsTheBarsAndLoadsTheMenu()
	{
		string printed = Output(() =>
		{
			Application.LoadLevel("Loading");
			loading2 splash = Find<loading2>();
			// Starting from an empty bar makes the later 0.3 reading depend only on the splash's
			// own filling.
			splash.LoadingImage.fillAmount = 0;
			Wait(1.9f);
			// The bars are still hidden at 1.9 s (57 frames) and shown by 2.1 s (63 frames).
			Assert.False(splash.Bars.activeSelf);
			Wait(0.2f);
			Assert.True(splash.Bars.activeSelf);
			Wait(1.1f);
			// Precision 3 compares both values rounded to three decimals.
			Assert.Equal(0.3, splash.LoadingImage.fillAmount, 3);
			Assert.Equal("Loading", Application.loadedLevelName);
			Wait(0.3f);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.NotNull(Find<Game_Manager_Main_Menu_New>());
			// A second splash in the same session must not start Heyzap again, hence the single
			// match below.
			Application.LoadLevel("Loading");
			Wait(1);
		});
		Assert.Single(Regex.Matches(printed, "Heyzap: start"));
	}

	[Fact]
	public void FirstRunSeedsThePrefsOnce()
	{
		// The first menu seeds two boosts, two slow pickups and sound on, and sets the first-run
		// marker.
		Play("Menu");
		Assert.Equal(1, PlayerPrefs.GetInt("FIRST_TIME_ONLY_1", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND", 0));
		PlayerPrefs.SetInt("BOOST_PICKUP_NUMBERS", 5);
		PlayerPrefs.SetInt("SOUND", 0);
		// With the marker already set, a second menu load leaves the changed values alone.
		Application.LoadLevel("Menu");
		Assert.Equal(5, PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 0));
	}

	[Fact]
	public void MenuSwitchesScreens()
	{
		Play("Menu");
		// Reloading starts the menu over so its first two frames can be watched: the main screen
		// is hidden after one frame and shown after two.
		Application.LoadLevel("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		camRot camera = Find<camRot>();
		Engine.Frame(Step);
		Assert.False(menu.MainObjects.activeSelf);
		Engine.Frame(Step);
		Assert.True(menu.MainObjects.activeSelf);

		menu.ShowShop();
		// The shop opens between 2 and 5 frames after ShowShop, and camera touch comes on with it.
		Wait(0.07f);
		Assert.False(menu.ShopObjects.activeSelf);
		Wait(0.1f);
		Assert.True(menu.Shop_Objects && menu.ShopObjects.activeSelf && !menu.MainObjects.activeSelf && camera.CanTouch);
		menu.EnableRewardedVideoObjects();
		// While the rewarded video objects are up, Escape leaves the shop open; once they are
		// hidden, Escape returns to the main screen a frame later.
		Escape();
		Engine.Frame(Step);
		Assert.True(menu.Shop_Objects);
		menu.DisableRewardedVideoObjects();
		Escape();
		Engine.Frame(Step);
		Assert.True(menu.Main_Objects && menu.MainObjects.activeSelf && !menu.ShopObjects.activeSelf && !camera.CanTouch);

		// From the main screen, Escape opens the quit panel at once; a second Escape closes it
		// after a frame.
		Escape();
		Assert.True(menu.Quit_Objects && menu.QuitObjects.activeSelf && !menu.MainObjects.activeSelf);
		Escape();
		Engine.Frame(Step);
		Assert.True(menu.Main_Objects && !menu.QuitObjects.activeSelf);

		menu.ShowShop();
		Wait(0.2f);
		// The delayed return keeps the shop at 0.4 s and shows the main screen by 0.6 s.
		menu.ShowMainObjectsWithDelay();
		Wait(0.4f);
		Assert.True(menu.Shop_Objects);
		Wait(0.2f);
		Assert.True(menu.Main_Objects);

		menu.QuitApplication();
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void BikesWrapAroundAndOwnedBikesAreSelected()
	{
		Play("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		Assert.True(menu.CurrentActiveBike == 1 && menu.Bike1.activeSelf && menu.NextButton.activeSelf);

		// The second click, one frame after the first, is ignored and only one switch happens,
		// while clicks 0.6 s apart each count.
		menu.OnRightNavigatonButtonClicked();
		Engine.Frame(Step);
		menu.OnRightNavigatonButtonClicked();
		Assert.Equal(2, menu.CurrentActiveBike);
		Assert.True(menu.Bike2.activeSelf && !menu.Bike1.activeSelf && menu.Bike2Stats.activeSelf && !menu.Bike1Stats.activeSelf);
		Assert.True(menu.Bike2LockText.activeSelf && menu.PurchaseButton.activeSelf && !menu.NextButton.activeSelf);
		// OPPONENT_CAR stays at 1 while the bike shown, bike 2, is not owned.
		Assert.Equal(1, PlayerPrefs.GetInt("OPPONENT_CAR", 0));

		Wait(0.6f);
		menu.OnLeftNavigatonButtonClicked();
		Engine.Frame(Step);
		menu.OnLeftNavigatonButtonClicked();
		Assert.Equal(1, menu.CurrentActiveBike);
		Wait(0.6f);
		// Left from bike 1 wraps to bike 5, and right from bike 5 wraps back to 1.
		menu.OnLeftNavigatonButtonClicked();
		Assert.True(menu.CurrentActiveBike == 5 && menu.Bike5.activeSelf && menu.Bike5LockText.activeSelf);
		Wait(0.6f);
		menu.OnRightNavigatonButtonClicked();
		Assert.Equal(1, menu.CurrentActiveBike);

		// A value of 1 marks bike 3 as bought; three left clicks from bike 1 go to 5, then 4, then
		// 3, and land on it.
		PlayerPrefs.SetInt("IS_BIKE3_LOCKED", 1);
		Wait(0.6f);
		menu.OnLeftNavigatonButtonClicked();
		Wait(0.6f);
		menu.OnLeftNavigatonButtonClicked();
		Wait(0.6f);
		menu.OnLeftNavigatonButtonClicked();
		Assert.True(menu.CurrentActiveBike == 3 && menu.NextButton.activeSelf && !menu.PurchaseButton.activeSelf && !menu.Bike3LockText.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("OPPONENT_CAR", 0));

		Application.LoadLevel("Menu");
		// The owned selection survives a scene load.
		Engine.Frame(Step);
		Assert.True(Find<Game_Manager_Main_Menu_New>().Bike3.activeSelf);

		// Each direction spawns each of the six effects, at the cube.
		foreach (bool right in new[] { true, false })
		{
			Application.LoadLevel("Menu");
			menu = Find<Game_Manager_Main_Menu_New>();
			menu.BikeSwitchEffectCube.transform.position = new Vector3(1, 2, 3);
			// Each switch spawns one clone, 100 in all, and all six effect names must turn up
			// among them.
			for (int click = 0; click < 100; click++)
			{
				if (right)
					menu.OnRightNavigatonButtonClicked();
				else
					menu.OnLeftNavigatonButtonClicked();
				Wait(0.6f);
			}
			GameObject[] effects = Engine.Objects.Where(go => go.name.EndsWith("(Clone)")).ToArray();
			Assert.Equal(100, effects.Length);
			Assert.Equal(Enumerable.Range(1, 6).Select(n => "BikeSwitchEffect" + n + "(Clone)"), effects.Select(go => go.name).Distinct().OrderBy(name => name));
			// Each clone sits at the position passed to Instantiate, which is expected to be the
			// cube's (1, 2, 3).
			Assert.All(effects, go => Assert.Equal(0f, Vector3.Distance(new Vector3(1, 2, 3), go.transform.position)));
		}
	}

	[Fact]
	public void BuyingABikeSpendsTheCashAndSelectsIt()
	{
		Play("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		// With bike 1 shown, a purchase prints an error line instead of buying anything.
		Assert.Contains("Error", Output(menu.OnPurchaseButtonClick));
		PlayerPrefs.SetInt("TOTAL_CASH", 20000);
		menu.OnRightNavigatonButtonClicked();
		menu.OnPurchaseButtonClick();
		// 20000 less bike 2's price of 15000 leaves 5000.
		Assert.Equal(5000, PlayerPrefs.GetInt("TOTAL_CASH", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("IS_BIKE2_LOCKED", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("OPPONENT_CAR", 0));
		Assert.True(menu.NextButton.activeSelf && !menu.PurchaseButton.activeSelf && !menu.InsuffTextObj.activeSelf);
	}

	[Fact]
	public void EachBikeHasItsPriceAndTooLittleCashBuysNothing()
	{
		Play("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		// The array is indexed by bike number; slots 0 and 1 only pad it.
		int[] prices = { 0, 0, 15000, 50000, 100000, 120000 };
		for (int bike = 2; bike <= 5; bike++)
		{
			menu.InsuffTextObj.SetActive(false);
			// One short of the price shows the insufficient-cash text and changes neither the cash
			// nor the lock.
			PlayerPrefs.SetInt("TOTAL_CASH", prices[bike] - 1);
			menu.CurrentActiveBike = bike;
			menu.OnPurchaseButtonClick();
			Assert.True(menu.InsuffTextObj.activeSelf);
			Assert.Equal(prices[bike] - 1, PlayerPrefs.GetInt("TOTAL_CASH", 0));
			Assert.Equal(0, PlayerPrefs.GetInt("IS_BIKE" + bike + "_LOCKED", 0));

			PlayerPrefs.SetInt("TOTAL_CASH", prices[bike]);
			menu.OnPurchaseButtonClick();
			// A default of -1 tells a cash of exactly 0 apart from a missing key.
			Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_CASH", -1));
			Assert.Equal(1, PlayerPrefs.GetInt("IS_BIKE" + bike + "_LOCKED", 0));
			Assert.Equal(bike, PlayerPrefs.GetInt("OPPONENT_CAR", 0));
		}
	}

	[Fact]
	public void AFinishedRewardedVideoAddsCash()
	{
		Play("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		menu.EnableRewardedVideoObjects();
		Assert.True(menu.RewardedVideoObjects.activeSelf);
		Advertisement.nextResult = ShowResult.Finished;
		menu.PlayRewardedVideo();
		// One frame lets the menu redraw the cash text: 0 plus the reward gives "$3000".
		Engine.Frame(Step);
		Assert.Equal("$3000", menu.TotalCashText.text);
		Assert.False(menu.RewardedVideoObjects.activeSelf || menu.Rewarded_Video_Objects);

		menu.EnableRewardedVideoObjects();
		// A skipped video still hides the offer but adds nothing, leaving the cash at 3000.
		Advertisement.nextResult = ShowResult.Skipped;
		menu.PlayRewardedVideo();
		Assert.Equal(3000, PlayerPrefs.GetInt("TOTAL_CASH", 0));
		Assert.False(menu.RewardedVideoObjects.activeSelf);
	}

	[Fact]
	public void SoundButtonTogglesTheSoundAndItsSprite()
	{
		Play("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		Assert.Same(menu.SoundOnSprite, menu.SoundButtonImage.sprite);
		Assert.Contains("Sound ButtonClickSound", Output(menu.PlayButtonClickSound));
		menu.OnSoundButtonClick();
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND", -1));
		Assert.Same(menu.SoundOffSprite, menu.SoundButtonImage.sprite);
		// With sound off, the click sound prints nothing at all.
		Assert.Equal("", Output(menu.PlaySimpleButtonClickSound));

		// The off sprite survives a scene load.
		Application.LoadLevel("Menu");
		Engine.Frame(Step);
		menu = Find<Game_Manager_Main_Menu_New>();
		Assert.Same(menu.SoundOffSprite, menu.SoundButtonImage.sprite);
		menu.OnSoundButtonClick();
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND", -1));
		Assert.Contains("Sound SimpleButtonClickSound", Output(menu.PlaySimpleButtonClickSound));
	}

	[Fact]
	public void NextLoadsLevelSelectionAndShareAndMoreOpenTheStore()
	{
		Play("Menu");
		Game_Manager_Main_Menu_New menu = Find<Game_Manager_Main_Menu_New>();
		Assert.Contains("Open URL: market://details?id=", Output(menu.shareBT));
		Assert.Contains("Open URL: market://search?q=pub:", Output(menu.moreBT));
		menu.Next();
		// Next loads LevelSelection between 0.4 s and 0.6 s after the click.
		Wait(0.4f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Wait(0.2f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void RaceStartsInPlay()
	{
		Play("Menu");
		PlayerPrefs.SetInt("CURRENT_CASH", 500);
		Screen.sleepTimeout = 0;
		Application.LoadLevel("Level1");
		// Only the race's first frame is captured, the frame in which its Start methods run.
		string printed = Output(() => Engine.Frame(Step));
		Game_Manager_CS game = Find<Game_Manager_CS>();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(game.Play_Screen && game.PlayScreenObjects.activeSelf && !game.ReviveObjects.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("CURRENT_CASH", -1));
		Assert.Contains("AdMob: hide banner", printed);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeRestoresIt()
	{
		Play("Level1");
		Game_Manager_CS game = Find<Game_Manager_CS>();
		// Pausing shows the banner and moves AD_TO_SHOW to 1; resuming restores a time scale of 1
		// and clears IS_PAUSED.
		string printed = Output(Escape);
		Assert.True(game.Pause_Screen && game.PauseScreenObjects.activeSelf && !game.PlayScreenObjects.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("IS_PAUSED", 0));
		Assert.Contains("AdMob: show banner", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("AD_TO_SHOW", 0));

		Escape();
		Assert.True(game.Play_Screen && game.PlayScreenObjects.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("IS_PAUSED", 1));

		// With the slow effect on, leaving the in-app screen by Escape resumes at half speed.
		PlayerPrefs.SetInt("SLOW_EFFECT", 1);
		game.ShowInAppObjects();
		Escape();
		Assert.True(game.Play_Screen);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void ResumeTimeScaleFollowsTheEffectsAndHelpSteps()
	{
		// Expected time scale on resume: in a level, motion blur with the slow effect gives 1. In
		// the tutorial, help step 2 with both gives 1 and with the slow effect alone gives 0.5.
		// With neither effect, help steps 1 and 3 give 0 and step 4 gives 1.
		Play("Level1");
		PlayerPrefs.SetInt("MOTION_BLUR", 1);
		PlayerPrefs.SetInt("SLOW_EFFECT", 1);
		Find<Game_Manager_CS>().ShowPlayScreenObjects();
		Assert.Equal(1f, Time.timeScale);

		Application.LoadLevel("Level_Tutorial");
		TutorialManagerNew tutorial = Find<TutorialManagerNew>();
		SwipeCS_Tutorial swipe = Find<SwipeCS_Tutorial>();
		swipe.HelpNumber = 2;
		tutorial.ShowPlayScreenObjects();
		Assert.Equal(1f, Time.timeScale);
		PlayerPrefs.SetInt("MOTION_BLUR", 0);
		tutorial.ShowPlayScreenObjects();
		Assert.Equal(0.5f, Time.timeScale);
		PlayerPrefs.SetInt("SLOW_EFFECT", 0);
		foreach (int help in new[] { 1, 3 })
		{
			swipe.HelpNumber = help;
			tutorial.ShowPlayScreenObjects();
			Assert.Equal(0f, Time.timeScale);
		}
		swipe.HelpNumber = 4;
		tutorial.ShowPlayScreenObjects();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelAndFreezesAfterFiveSeconds()
	{
		Play("Level1");
		Game_Manager_CS game = Find<Game_Manager_CS>();
		// Opening from the pause screen checks that the pause screen gets hidden.
		game.ShowPauseScreenObjects();
		string printed = Output(game.ShowLevelCompleteObjects);
		Assert.True(game.Level_Complete_Screen && game.LevelCompleteObjects.activeSelf && !game.PauseScreenObjects.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("IS_LEVEL2_LOCKED", 0));
		Assert.Contains("AdMob: show banner", printed);
		Assert.Equal(2, PlayerPrefs.GetInt("AD_TO_SHOW", 0));
		// Time runs on at scale 1 through 4.9 s and stops by 5.1 s.
		Wait(4.9f);
		Assert.Equal(1f, Time.timeScale);
		Wait(0.2f);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void OnlyLevelsOneToFourUnlockANextLevel()
	{
		Play("Menu");
		// Scenes load here without a frame, so only the button method runs. Levels 2 to 4 unlock
		// the next level, level 5 writes no IS_LEVEL6_LOCKED, and level 2 stays locked because
		// level 1 is never completed.
		for (int level = 2; level <= 5; level++)
		{
			Application.LoadLevel("Level" + level);
			Find<Game_Manager_CS>().ShowLevelCompleteObjects();
			Assert.Equal(level < 5 ? 1 : 0, PlayerPrefs.GetInt("IS_LEVEL" + (level + 1) + "_LOCKED", 0));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("IS_LEVEL2_LOCKED", 0));
	}

	[Fact]
	public void LevelFailedFreezesAfterFiveSeconds()
	{
		Play("Level1");
		Game_Manager_CS game = Find<Game_Manager_CS>();
		game.ShowPauseScreenObjects();
		string printed = Output(game.ShowLevelFailedObjects);
		Assert.True(game.Level_Failed_Screen && game.LevelFailedObjects.activeSelf && !game.PauseScreenObjects.activeSelf);
		// Unlike the revive screen, failing leaves time at scale 1 until the five seconds pass.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("AdMob: show banner", printed);
		Assert.Equal(2, PlayerPrefs.GetInt("AD_TO_SHOW", 0));
		Wait(4.9f);
		Assert.Equal(1f, Time.timeScale);
		Wait(0.2f);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void AWatchedVideoRevivesTheRace()
	{
		Play("Level1");
		Game_Manager_CS game = Find<Game_Manager_CS>();
		reviveDialog dialog = Find<reviveDialog>();
		Assert.Contains("AdMob: hide banner", Output(game.ShowReviveObjects));
		Assert.True(game.Revive_Screen && game.ReviveObjects.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// REVIVE_PICKUP_NUMBERS is 0 here, so OnReviveButtonClicked spends nothing and the revive
		// screen stays.
		Find<ReviveCancelManagerCS>().OnReviveButtonClicked();
		Assert.True(game.Revive_Screen);

		// A finished video resumes play at scale 1 and leaves the pickup count at 0.
		Advertisement.nextResult = ShowResult.Finished;
		dialog.watchVideoToRevive();
		Assert.True(game.Play_Screen && !game.ReviveObjects.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", -1));

		game.ShowReviveObjects();
		Advertisement.nextResult = null;
		// With no video ready, the no-video message shows and the dialog hides itself, while the
		// revive screen stays.
		dialog.watchVideoToRevive();
		Assert.True(dialog.msgNoVideo.activeSelf && !dialog.gameObject.activeSelf && game.Revive_Screen);

		dialog.gameObject.SetActive(true);
		dialog.cancelDialog();
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void InAppScreenOpensInPlainPlay()
	{
		Play("Level1");
		// 4.1 s is past the point, about 4 s in, where the intro fact sees
		// Playing_Start_Up_Animation cleared.
		Wait(4.1f);
		Game_Manager_CS game = Find<Game_Manager_CS>();
		game.OpenInAppInGamePlay();
		Assert.True(game.In_App_Screen && game.InAppObjects.activeSelf && !game.PlayScreenObjects.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("IS_PAUSED", 0));
	}

	[Fact]
	public void InAppScreenStaysShutDuringIntroEffectsOrPause()
	{
		Play("Level1");
		Game_Manager_CS game = Find<Game_Manager_CS>();
		// Right after the race starts, during the intro, the in-app screen does not open.
		game.OpenInAppInGamePlay();
		Assert.True(game.Play_Screen);
		Wait(4.1f);
		// Setting any one of these prefs to 1 keeps the in-app screen shut; each is reset before
		// the next is tried.
		foreach (string key in new[] { "MOTION_BLUR", "SLOW_EFFECT", "IS_PAUSED" })
		{
			PlayerPrefs.SetInt(key, 1);
			game.OpenInAppInGamePlay();
			Assert.True(game.Play_Screen);
			PlayerPrefs.SetInt(key, 0);
		}
	}

	[Fact]
	public void RaceButtonsLoadScenesShowingProgress()
	{
		Play("Level1");
		Game_Manager_CS game = Find<Game_Manager_CS>();
		game.LoadLevel2();
		Assert.True(game.LoadingObjects.activeSelf);
		// Progress shows a frame late: the first frame's Update reads 0 before the load's Step
		// sets 0.1, so the text reads 10% after two frames; the tenth Step loads the scene.
		Wait(2 * Step);
		Assert.Equal("10%", game.LoadingText.text);
		Wait(8 * Step);
		Assert.Equal("Level2", Application.loadedLevelName);

		string[] scenes = { "Level1", "Level3", "Level4", "Level5", "Menu", "LevelSelection" };
		string[] buttons = { "LoadLevel1", "LoadLevel3", "LoadLevel4", "LoadLevel5", "LoadMenuScene", "LoadLevelSelectionScene" };
		for (int i = 0; i < scenes.Length; i++)
		{
			Application.LoadLevel("Level2");
			// Each button method is found by name through reflection and called on a freshly
			// loaded Level2.
			typeof(Game_Manager_CS).GetMethod(buttons[i]).Invoke(Find<Game_Manager_CS>(), null);
			Wait(10 * Step);
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
	}

	[Fact]
	public void IntroPlaysAClipAndTheAudioCuesOnTime()
	{
		Play("Level1");
		string[] clips = { "StartCamAnim10", "StartCamAnim11", "StartCamAnim12", "StartCamAnim13", "StartCamAnim15", "StartCamAnim3", "StartCamAnim9" };
		// A hundred loads show seven distinct clips; the ordinal sort puts "StartCamAnim10" before
		// "StartCamAnim3".
		Assert.Equal(clips, Enumerable.Range(0, 100).Select(run =>
		{
			Application.LoadLevel("Level1");
			Engine.Frame(Step);
			return Find<Animation>().clip;
		}).Distinct().OrderBy(clip => clip, StringComparer.Ordinal));
		StartUpAnimationPlayer intro = Find<StartUpAnimationPlayer>();
		Assert.Equal(1, PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0));
		// Cue times, counting Play's frame: the get-ready audio is on by 0.4 s and let's-start is
		// on by 2.4 s. Get-ready is off by 2.6 s, the intro flag clears between 3.9 and 4.1 s, and
		// let's-start is off by 5.1 s.
		Wait(0.4f);
		Assert.True(intro.GetReadyAudio.activeSelf && !intro.LetsStartAudio.activeSelf);
		Wait(2f);
		Assert.True(intro.GetReadyAudio.activeSelf && intro.LetsStartAudio.activeSelf);
		Wait(0.2f);
		Assert.False(intro.GetReadyAudio.activeSelf);
		Wait(1.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("Playing_Start_Up_Animation", 0));
		Wait(0.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("Playing_Start_Up_Animation", 1));
		Wait(1f);
		Assert.False(intro.LetsStartAudio.activeSelf);

		// With sound off, neither audio object comes on.
		PlayerPrefs.SetInt("SOUND", 0);
		Application.LoadLevel("Level1");
		Wait(2.4f);
		intro = Find<StartUpAnimationPlayer>();
		Assert.False(intro.GetReadyAudio.activeSelf || intro.LetsStartAudio.activeSelf);
	}

	[Fact]
	public void HealthShowsTheShareLeft()
	{
		Play("Level1");
		Find<CollisionDetectorCS>().CarHitValue = 50;
		Engine.Frame(Step);
		// 50 hits against the scene's limit of 200 leave 75%.
		Assert.Equal("75%", Find<HealthPercDisp>().HealtText.text);
	}

	[Fact]
	public void ObjectsMoveAndWheelsTurn()
	{
		Play("Menu");
		Find<Game_Manager_Main_Menu_New>().ShowShop();
		Wait(0.2f);
		WheelRotatorShop tyre = Find<WheelRotatorShop>();
		float tyreTurned = tyre.transform.eulerAngles.x;
		Engine.Frame(Step);
		// The shop tyre turns 5 degrees about x each frame, which is its TyreSpeed from the scene.
		Assert.Equal(tyreTurned + 5, tyre.transform.eulerAngles.x, 3);
		tyre.PlayTyreRotatingAnim();
		Assert.Equal("TyreRotAnim", tyre.GetComponent<Animation>().clip);

		PlayerPrefs.SetFloat("PlayerCarSpeed", 70f);
		Application.LoadLevel("Level1");
		Engine.Frame(Step);
		Transform wheel = Find<WheelRotator>().transform;
		Transform mover = Find<Translate>().transform;
		float turned = wheel.eulerAngles.x;
		Assert.Equal(70.005f / 7, turned, 3);
		string printed = Output(() => Wait(2 * Step));
		Assert.True(wheel.eulerAngles.x - turned > 2 * turned);
		// Three frames in, the mover is at z 0.3 and turned 3 degrees about y, and the last number
		// printed is expected to be 0.2.
		Assert.Equal(0.3f, mover.position.z, 3);
		Assert.Equal(3f, mover.eulerAngles.y, 3);
		Assert.Equal(0.2f, float.Parse(printed.Trim().Split(' ').Last()), 3);

		Find<WheelRotator>().MaxSpeed = 0;
		Engine.Frame(Step);
		turned = wheel.eulerAngles.x;
		Engine.Frame(Step);
		Assert.Equal(70.015f / 7, wheel.eulerAngles.x - turned, 3);

		PlayerPrefs.SetInt("IS_PAUSED", 1);
		Engine.Frame(Step);
		PlayerPrefs.SetInt("IS_PAUSED", 0);
		Time.timeScale = 0.5f;
		Engine.Frame(Step);
		// z stays at 0.5, where the first five frames left it, through both the paused frame and
		// the half-scale frame.
		Assert.Equal(0.5f, mover.position.z, 3);
	}

	[Fact]
	public void QuitButtonsComeOnAfterTheDelayAndGoOffAfterThePanel()
	{
		Play("Menu");
		GameObject buttons = Find<EnableOtherObjectOnEnable>().ObjectToEnable;
		Escape();
		// The quit buttons come on between 0.9 and 1.1 s after the panel opens and stay on for a
		// frame after it closes. They never come on when the panel closes within 0.5 s.
		Wait(0.9f);
		Assert.False(buttons.activeSelf);
		Wait(0.2f);
		Assert.True(buttons.activeSelf);
		Escape();
		Engine.Frame(Step);
		Assert.True(buttons.activeSelf);
		Engine.Frame(Step);
		Assert.False(buttons.activeSelf);
		Escape();
		Wait(0.5f);
		Escape();
		Wait(1);
		Assert.False(buttons.activeSelf);
	}

	[Fact]
	public void TutorialSwitchesScreensAndLoadsScenes()
	{
		Play("Level_Tutorial");
		TutorialManagerNew tutorial = Find<TutorialManagerNew>();
		Assert.True(tutorial.Play_Screen && tutorial.PlayScreenObjects.activeSelf);
		Escape();
		Assert.True(tutorial.Pause_Screen && tutorial.PauseScreenObjects.activeSelf && !tutorial.PlayScreenObjects.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Escape();
		Assert.True(tutorial.Play_Screen);
		Assert.Equal(1f, Time.timeScale);
		// Help step 2 makes a pause followed by a resume come back at scale 0.
		tutorial.SCST.HelpNumber = 2;
		Escape();
		Escape();
		Assert.True(tutorial.Play_Screen);
		Assert.Equal(0f, Time.timeScale);

		tutorial.ShowTutorialCompleteObjects();
		Assert.True(tutorial.Tutorial_Complete_Screen && tutorial.TutorialCompleteObjects.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Escape();
		// Escape on the complete screen stops time but keeps that screen up.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(tutorial.Tutorial_Complete_Screen);

		tutorial.LoadLevel1();
		Assert.True(tutorial.LoadingObjects.activeSelf);
		Wait(3 * Step);
		// Three frames give 20%, one frame late, as in the level's loading.
		Assert.Equal("20%", tutorial.LoadingText.text);
		Wait(7 * Step);
		Assert.Equal("Level1", Application.loadedLevelName);
		Application.LoadLevel("Level_Tutorial");
		Find<TutorialManagerNew>().LoadTutorialLevel();
		Wait(10 * Step);
		Find<TutorialManagerNew>().LoadLevelSelectionScene();
		Wait(10 * Step);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void InterstitialsTakeTurns()
	{
		Play("Menu");
		Advertisement.nextResult = ShowResult.Finished;
		string[] shown = { "Chartboost: show interstitial", "AdMob: show interstitial", "Unity Ads: show video", "Heyzap: show interstitial", "Unity Ads: show video" };
		// Seven turns go once round the five-slot rotation and into it again; Finished makes the
		// Unity Ads video ready.
		for (int turn = 0; turn < 7; turn++)
		{
			Assert.Contains(shown[turn % 5], Output(AdsManager.ShowAd));
			Assert.Equal(turn % 5 + 1, PlayerPrefs.GetInt("AD_TO_SHOW", 0));
		}
		AdsManager.isEnabled = false;
		// With ads disabled, ShowAd prints nothing and leaves the counter at 2.
		Assert.Equal("", Output(AdsManager.ShowAd));
		Assert.Equal(2, PlayerPrefs.GetInt("AD_TO_SHOW", 0));
	}

	[Fact]
	public void AdRotationStartsAtMinusOneAndWrapsAfterFour()
	{
		AdsManager.GetInstance().InitiateAds();
		// Without the splash, a session's first ShowAd shows nothing and sets AD_TO_SHOW to 0. The
		// next two show the first two slots, and the fourth, at slot 3, shows nothing because no
		// video is ready.
		Assert.DoesNotContain("show", Output(AdsManager.ShowAd));
		Assert.Equal(0, PlayerPrefs.GetInt("AD_TO_SHOW", -1));
		AdsManager.ShowAd();
		AdsManager.ShowAd();
		Assert.DoesNotContain("show", Output(AdsManager.ShowAd));

		PlayerPrefs.SetInt("AD_TO_SHOW", 4);
		NewSession();
		// A stored 4 carries into the new session: the next ShowAd gives slot 5, and the one after
		// wraps to 1.
		AdsManager.GetInstance().InitiateAds();
		Assert.Contains("Unity Ads: show video", Output(AdsManager.ShowAd));
		Assert.Equal(5, PlayerPrefs.GetInt("AD_TO_SHOW", 0));
		Assert.Contains("Chartboost: show interstitial", Output(AdsManager.ShowAd));
		Assert.Equal(1, PlayerPrefs.GetInt("AD_TO_SHOW", 0));
	}

	[Fact]
	public void BannerShowsAndHidesAndRewardedVideosReportHowTheyEnd()
	{
		AdsManager.GetInstance().InitiateAds();
		Assert.Contains("AdMob: show banner", Output(AdsManager.ShowBannerAd));
		Assert.Contains("AdMob: hide banner", Output(AdsManager.HideAdMobBanner));
		foreach (ShowResult? result in new ShowResult?[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed, null })
		{
			Advertisement.nextResult = result;
			string ended = null;
			AdsManager.ShowRewardAd(string.Empty, () => ended = "finished", () => ended = "failed");
			// Only Finished calls the finish callback; skipped, failed and no video all call the
			// failure one.
			Assert.Equal(result == ShowResult.Finished ? "finished" : "failed", ended);
		}
	}
}
