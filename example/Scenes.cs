// The host's part: each scene that the scripts load, built in code on the stand-in engine, with the
// Inspector's references filled in.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Scene names map to builders that Application.LoadLevel calls after clearing the old
		// scene; LevelSelection is empty, and Level1 to Level5 all share one build.
		Engine.Register("Loading", Loading);
		Engine.Register("Menu", Menu);
		Engine.Register("LevelSelection", () => { });
		for (int level = 1; level <= 5; level++)
			Engine.Register("Level" + level, Level);
		Engine.Register("Level_Tutorial", Tutorial);
	}

	static void Loading()
	{
		new GameObject("Loading").AddComponent<loading2>().levelName = "Menu";
		// Fill comes last in each builder: it sets only fields that are still null, so references
		// set by hand above, such as ShopObjects, are kept.
		Fill();
	}

	static void Menu()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<camRot>();
		Game_Manager_Main_Menu_New menu = new GameObject("Game_Manager").AddComponent<Game_Manager_Main_Menu_New>();
		menu.ShopObjects = new GameObject("ShopObjects");
		GameObject tyre = new GameObject("Tyre");
		tyre.transform.parent = menu.ShopObjects.transform;
		tyre.AddComponent<Animation>();
		tyre.AddComponent<WheelRotatorShop>().TyreSpeed = 5;
		menu.QuitObjects = new GameObject("QuitObjects");
		// The panel goes inactive before EnableOtherObjectOnEnable is added, so that script's
		// Awake and OnEnable wait until the panel is shown.
		menu.QuitObjects.SetActive(false);
		menu.QuitObjects.AddComponent<EnableOtherObjectOnEnable>();
		Fill();
	}

	static void Level()
	{
		Game_Manager_CS game = new GameObject("Game_Manager").AddComponent<Game_Manager_CS>();
		game.ReviveObjects = new GameObject("ReviveObjects");
		GameObject dialog = new GameObject("ReviveDialog");
		dialog.transform.parent = game.ReviveObjects.transform;
		dialog.AddComponent<reviveDialog>();
		dialog.AddComponent<ReviveCancelManagerCS>();
		GameObject health = new GameObject("Health");
		health.AddComponent<HealthPercDisp>();
		// A limit of 200 is what makes 50 hits read as 75% in the health fact.
		health.AddComponent<CollisionDetectorCS>().MaxCarHitValue = 200;
		new GameObject("Wheel").AddComponent<WheelRotator>();
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<Animation>();
		camera.AddComponent<StartUpAnimationPlayer>();
		GameObject mover = new GameObject("Mover");
		Translate translate = mover.AddComponent<Translate>();
		// The facts expect three frames to bring the mover to z 0.3 and a y turn of 3.
		translate.TranslationSpeedZ = 0.1f;
		translate.RotationSpeedY = 1;
		mover.AddComponent<distanceMeasure>();
		Fill();
	}

	static void Tutorial()
	{
		GameObject manager = new GameObject("Tutorial_Manager");
		manager.AddComponent<TutorialManagerNew>();
		manager.AddComponent<SwipeCS_Tutorial>();
		Fill();
	}

	/// <summary>
	/// Fills each script's unset references as the Inspector does: an object named after the field
	/// (a GameObject inactive), or the scene's instance of a script.
	/// </summary>
	static void Fill()
	{
		// Scripts on active objects already got Awake and OnEnable when they were added, before
		// this runs, so references they read there are still null; Start comes on the first frame,
		// after Fill.
		foreach (MonoBehaviour script in Engine.Scripts.ToArray())
		{
			foreach (FieldInfo field in script.GetType().GetFields())
			{
				Type type = field.FieldType;
				if (field.GetValue(script) != null)
					continue;
				if (type == typeof(GameObject))
				{
					// These objects start inactive, so a script that shows a screen moves its
					// activeSelf from false to true, which is what the facts check.
					GameObject go = new GameObject(field.Name);
					go.SetActive(false);
					field.SetValue(script, go);
				}
				else if (type == typeof(Text))
					field.SetValue(script, new GameObject(field.Name).AddComponent<Text>());
				else if (type == typeof(Image))
					field.SetValue(script, new GameObject(field.Name).AddComponent<Image>());
				else if (type == typeof(Sprite))
					field.SetValue(script, new Sprite { name = field.Name });
				else if (type == typeof(AudioClip))
					field.SetValue(script, new AudioClip { name = field.Name });
				else if (type.IsSubclassOf(typeof(MonoBehaviour)))
					field.SetValue(script, Engine.Find(type));
			}
		}
	}
}
