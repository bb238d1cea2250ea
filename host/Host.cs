// The start: the engine's part that a Unity player does. It registers the scenes, loads the first one,
// runs frames of simulated time and passes on the commands typed on standard input, one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Sets the engine's folders (the data folder holds the save slots, the copied system
	/// database and PlayerPrefs), starts the clock and registers the scene builders.</summary>
	public static void Setup(string dataFolder)
	{
		Directory.CreateDirectory(dataFolder);
		Application.dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
		Application.persistentDataPath = dataFolder;
		EngineLoop.Quitting = false;
		Time.timeScale = 1f;
		Scenes.Register();
	}

	static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA");
		Setup(string.IsNullOrEmpty(data) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "save") : data);
		EngineLoop.LoadScene("Logo");
		string line;
		while (!EngineLoop.Quitting && (line = Console.ReadLine()) != null)
			if (!Command(line))
				break;
		return 0;
	}

	/// <summary>Runs one typed command; false at "quit".</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		try
		{
			switch (w[0])
			{
				case "quit":
					return false;
				case "wait":
					EngineLoop.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
					return true;
				case "show":
					Show();
					return true;
				case "click":
					Button b = Find(w[1]).GetComponent<Button>();
					if (b.interactable)
						Listeners(b.onClick.Invoke);
					break;
				case "mouse":
					GameObject pressed = Find(w[1]);
					EngineLoop.SendMessage(pressed, "OnMouseDown");
					EngineLoop.SendMessage(pressed, "OnMouseUp");
					break;
				case "drag":
					Drag(Find(w[1]), Find(w[2]), 0);
					break;
				case "rdrag":
					Drag(Find(w[1]), Find(w[2]), 1);
					break;
				case "button":
					int button = int.Parse(w[1]);
					Input.PressMouse(button);
					EngineLoop.Step();
					Input.ReleaseMouse(button);
					break;
				case "type":
					Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : "";
					break;
				case "select":
					Dropdown d = Find(w[1]).GetComponent<Dropdown>();
					int option = int.Parse(w[2]);
					Listeners(() => d.value = option);
					break;
				case "scroll":
					Find(w[1]).GetComponent<Scrollbar>().value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					break;
				default:
					Console.WriteLine("unknown command: " + w[0]);
					return true;
			}
			EngineLoop.Step();
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
		{
			Console.WriteLine("cannot do that: " + line.Trim());
		}
		return true;
	}

	/// <summary>Runs the game's listeners of a control: as the engine's event system does, a fault
	/// in them is logged and the frame goes on.</summary>
	static void Listeners(Action act)
	{
		try
		{
			act();
		}
		catch (Exception e)
		{
			EngineLoop.LogException(e);
		}
	}

	/// <summary>The active object of that name in the loaded scene; "NAME#N" is the N-th of the
	/// objects the game made under one name (rows, cards, slots).</summary>
	public static GameObject Find(string name)
	{
		int n = 1;
		int mark = name.LastIndexOf('#');
		if (mark > 0 && int.TryParse(name.Substring(mark + 1), out n))
			name = name.Substring(0, mark);
		return EngineLoop.Objects.Where(g => g != null && g.activeInHierarchy && g.name == name).ElementAtOrDefault(n - 1);
	}

	/// <summary>The screen: every active text that is neither blank nor faded out, by the name of
	/// its object.</summary>
	public static void Show()
	{
		foreach (GameObject g in EngineLoop.Objects)
		{
			Text t = g != null && g.activeInHierarchy ? g.GetComponent<Text>() : null;
			if (t != null && t.text != "" && t.color.a > 0f)
				Console.WriteLine(g.name + ": " + t.text.Replace("\n", " / "));
		}
		Console.WriteLine("--");
	}

	/// <summary>Presses on an object with a mouse button (the left one through the object's OnMouse
	/// messages, another through Input, held for a frame before the pointer moves) and moves the
	/// pointer so that the object comes over the target, correcting each frame by what it still lacks
	/// as a player's hand does, then lets go there.</summary>
	static void Drag(GameObject what, GameObject target, int button)
	{
		Vector3 start = what.transform.position, end = target.transform.position;
		Input.mousePosition = start;
		if (button == 0)
			EngineLoop.SendMessage(what, "OnMouseDown");
		else
		{
			Input.PressMouse(button);
			EngineLoop.Step();
		}
		for (int i = 1; i <= 8; i++)
		{
			Vector3 goal = Vector3.Lerp(start, end, System.Math.Min(i / 5f, 1f));
			Input.mousePosition = Input.mousePosition + goal - what.transform.position;
			EngineLoop.Step();
			if (button == 0)
				EngineLoop.SendMessage(what, "OnMouseDrag");
		}
		if (button == 0)
			EngineLoop.SendMessage(what, "OnMouseUp");
		else
			Input.ReleaseMouse(button);
	}
}
