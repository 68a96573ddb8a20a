// The host's part: the typed commands for what a player does (clicks, keys, waiting) and what the
// Inspector and the ad network decide.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// One frame at 30 per second; each frame advances engine time by this step times
	/// Time.timeScale.
	/// </summary>
	const float Step = 1f / 30;

	public static void Run(string line)
	{
		// A null separator splits on any whitespace and drops empty entries, so extra spaces are
		// harmless and a blank line is ignored.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Only errors from a malformed line are reported: a missing word, a bad number, an unknown
		// enum name or an int too large; anything else propagates.
		try
		{
			switch (words[0])
			{
			case "wait":
				// Seconds round to whole frames: "wait 1.5" runs 45 and "wait 0.01" runs none; the
				// loop also stops once a script quits the game.
				for (int frames = (int)Math.Round(Number(words[1]) * 30); frames > 0 && !Engine.Quit; frames--)
					Engine.Frame(Step);
				break;
			case "click":
				Click(words[1], words.Length > 2 ? words[2] : null);
				break;
			case "key":
				// KeyCode names match without regard to case; the following frame is the only one
				// whose Update sees the key, because Frame clears keys at its end.
				Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Frame(Step);
				break;
			case "set":
				Set(words[1], words[2]);
				break;
			case "pref":
				// A dot picks the stored type: "2" is stored as an int and "2.0" as a float;
				// reading it back with the other type's getter gives the default.
				if (words[2].Contains("."))
					PlayerPrefs.SetFloat(words[1], Number(words[2]));
				else
					PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				break;
			case "ad":
				// "none" means no video is ready; any other word says how the next Unity Ads video
				// ends.
				Advertisement.nextResult = words[1] == "none" ? (ShowResult?)null : (ShowResult)Enum.Parse(typeof(ShowResult), words[1], true);
				break;
			case "scene":
				Application.LoadLevel(words[1]);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is OverflowException)
		{
			Console.WriteLine("Can't read '" + line + "': " + e.Message);
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The scene's instance of the script named in "Type.Member", and that member's name; null when
	/// there is none, with a line saying so.
	/// </summary>
	static Component Target(string name, out string member)
	{
		// "Game_Manager_CS.ShowShop" splits at its last dot into the type "Game_Manager_CS" and
		// the member "ShowShop".
		int dot = name.LastIndexOf('.');
		member = name.Substring(dot + 1);
		Type type = typeof(Game_Manager_CS).Assembly.GetType(name.Substring(0, Math.Max(dot, 0)));
		Component script = type == null ? null : Engine.Find(type);
		if (script == null)
			Console.WriteLine("No script " + name.Substring(0, Math.Max(dot, 0)) + " in scene " + Application.loadedLevelName);
		return script;
	}

	static object Convert(string text, Type type)
	{
		return type == typeof(float) ? Number(text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Click(string name, string argument)
	{
		string member;
		Component script = Target(name, out member);
		if (script == null)
			return;
		MethodInfo method = script.GetType().GetMethod(member);
		if (method == null || method.GetParameters().Length > 1)
		{
			Console.WriteLine("No button method " + name);
			return;
		}
		// A one-parameter method gets the third word converted to its parameter type, so "click
		// Type.Method 2" passes the int 2 to an int parameter; a method without parameters gets no
		// arguments.
		object[] arguments = method.GetParameters().Length == 0 ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
		// Engine.Run prints whatever the method throws, so a failing button does not end the
		// command loop; the frame that follows runs its effects.
		Engine.Run(() => method.Invoke(script, arguments));
		Engine.Frame(Step);
	}

	static void Set(string name, string value)
	{
		string member;
		Component script = Target(name, out member);
		if (script == null)
			return;
		FieldInfo field = script.GetType().GetField(member);
		if (field == null)
			Console.WriteLine("No field " + name);
		else
			field.SetValue(script, Convert(value, field.FieldType));
	}

	static void Show()
	{
		Console.WriteLine("Scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy)
				continue;
			string line = "  " + go.name;
			if (Vector3.Distance(go.transform.position, new Vector3()) > 0)
				line += " at " + go.transform.position;
			if (Vector3.Distance(go.transform.eulerAngles, new Vector3()) > 0)
				line += " turned " + go.transform.eulerAngles;
			Text text = go.GetComponent<Text>();
			if (text != null)
				line += " text \"" + text.text + "\"";
			Image image = go.GetComponent<Image>();
			if (image != null)
				line += " sprite " + (image.sprite ? image.sprite.name : "none") + " fill " + image.fillAmount;
			Animation animation = go.GetComponent<Animation>();
			if (animation != null)
				line += " clip " + (animation.clip ?? "none");
			Console.WriteLine(line);
		}
		foreach (var pref in Engine.Prefs)
			Console.WriteLine("  " + pref.Key + " = " + pref.Value);
	}
}
