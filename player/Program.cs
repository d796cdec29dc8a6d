// The start: does Unity's part for the Base scene. Builds it, points the server settings at the
// stand-in servers, steps frames and prints what the game logs. Commands come from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	const string help = "commands: run <seconds> | call <object path> <method> [int|text] | type <input path> <text> | slide <slider path> <value> | key escape | click <x> <y> | stack | labels [path] | money | volume | quit";

	public static void Main(string[] args)
	{
		// The first argument, if given, is the save folder; otherwise a folder under the user's
		// local application data is used. It is created before the scene is built.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dating-story-player");
		Directory.CreateDirectory(Application.persistentDataPath);
		Debug.echo = true;
		Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);

		baseScript = Scenes.BuildBase();
		Console.WriteLine("start-up: Base scene built");
		// Five seconds of frames let start-up finish before the first command is read.
		Run(5f);
		Console.WriteLine(help);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splitting into at most four words keeps the rest of the line in the fourth word, so
			// "call Obj Say hello there" passes "hello there" as one argument.
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without being echoed.
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			try
			{
				// A missing word or a number that fails to parse throws. Its message is printed
				// and the loop reads the next line.
				if (!Command(words))
				{
					break;
				}
				if (Application.quitCalled)
				{
					Console.WriteLine("application quit");
					break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		// Ending input, "quit" and an application quit all leave through here, so the scene stack
		// is always printed last.
		Stack();
	}

	static bool Command(string[] words)
	{
		switch (words[0])
		{
		case "run":
			Run(float.Parse(words[1]));
			break;
		case "call":
			GameObject target = GameObject.Find(words[1]);
			if (target == null)
			{
				Console.WriteLine("no active object " + words[1]);
				break;
			}
			// Without a fourth word the method gets no argument. Otherwise "3" is passed as the
			// int 3 and anything else as text.
			if (words.Length < 4)
			{
				target.SendMessage(words[2]);
			}
			else
			{
				int number;
				target.SendMessage(words[2], int.TryParse(words[3], out number) ? (object)number : words[3]);
			}
			Run(0.5f);
			break;
		case "type":
			GameObject.Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
			break;
		case "slide":
			GameObject.Find(words[1]).GetComponent<UISlider>().value = float.Parse(words[2]);
			break;
		case "key":
			// Any "key" command presses Escape. BCSceneManager.Update sees it on the next frame
			// and calls BackPressed on the current scene.
			Input.PressKey(KeyCode.Escape);
			Run(0.5f);
			break;
		case "click":
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			// The button is held for exactly one frame, so the click is seen as one press and one
			// release.
			Input.SetMouseButton(0, true);
			PlayerLoop.Step();
			Input.SetMouseButton(0, false);
			Run(0.5f);
			break;
		case "stack":
			Stack();
			break;
		case "labels":
			// With no path, labels are listed from the current scene. If no scene is loaded, this
			// throws and the loop prints the error.
			GameObject root = words.Length > 1 ? GameObject.Find(words[1]) : BCSceneManager.Instance.CurrentScene().gameObject;
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
			{
				if (!string.IsNullOrEmpty(label.text))
				{
					Console.WriteLine("  " + label.name + ": " + label.text);
				}
			}
			break;
		case "money":
			Console.WriteLine("money: " + Singleton<SaveData>.Instance.money);
			break;
		case "volume":
			foreach (SettingSoundType type in Enum.GetValues(typeof(SettingSoundType)))
			{
				Console.WriteLine("volume " + type + ": " + AudioController.GetCategory(type.ToString()).Volume);
			}
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine(help);
			break;
		}
		return true;
	}

	static Base baseScript;
	/// <summary>
	/// The last screen description printed, so Run prints only changes.
	/// </summary>
	static string shown;
	/// <summary>
	/// Toast panels already printed. HashSet.Add returns false for these, so each toast is printed
	/// once.
	/// </summary>
	static readonly HashSet<UIPanel> toasts = new HashSet<UIPanel>();

	// Steps frame by frame and prints what the screen shows whenever it changes.
	static void Run(float seconds)
	{
		// The small margin stops float rounding from stepping one extra frame when Time.time lands
		// a hair below the end.
		float end = Time.time + seconds - 1e-5f;
		while (Time.time < end)
		{
			PlayerLoop.Step();
			BCScene scene = BCSceneManager.Instance.CurrentScene();
			// Checked in order: intro, then the visible illustration, then the top scene; an empty
			// stack reads "scene change". BCLayer names under Base, then under the scene, are
			// appended.
			string now = GameObject.Find("Base/Intro") != null ? "intro"
				: baseScript.illustObj != null && baseScript.illustObj.activeSelf ? "illustration"
				: scene != null ? "scene " + scene.name : "scene change";
			foreach (BCLayer layer in baseScript.GetComponentsInChildren<BCLayer>())
			{
				now += ", popup " + layer.name;
			}
			foreach (BCLayer layer in scene != null ? scene.GetComponentsInChildren<BCLayer>() : new BCLayer[0])
			{
				now += ", popup " + layer.name;
			}
			if (now != shown)
			{
				shown = now;
				Console.WriteLine(string.Format("[{0:0.00}s] showing: {1}", Time.time, now));
			}
			foreach (UIPanel toast in Singleton<BaseSingleton>.Instance.popupManager.parentPopupObj.GetComponentsInChildren<UIPanel>())
			{
				if (toast.name == "toastMessageObj(Clone)" && toasts.Add(toast))
				{
					Console.WriteLine("toast: " + toast.GetComponentInChildren<UILabel>().text);
				}
			}
		}
	}

	static void Stack()
	{
		BCScene current = BCSceneManager.Instance.CurrentScene();
		Console.WriteLine("current scene: " + (current != null ? current.name : "(none)"));
		BCSceneManager.Instance.LogStack();
	}
}
