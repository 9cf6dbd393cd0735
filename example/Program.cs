// The start: builds level 0, then plays the editor's and the player's part, one typed command a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		// One frame runs before the first command, so the level-0 scripts have had Start before
		// anything is clicked or shown.
		Engine.Frame(1 / 30f);
		string line;
		// Reading stops when a script has called Application.Quit, when input ends, or on the line
		// quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// A bad command (missing word, unparsable number, unknown object) is reported and
				// skipped; exceptions inside script methods are logged by the engine and never
				// reach here.
				Console.Error.WriteLine(line + ": " + e.Message);
			}
		}
	}

	// Each command but show, pref and wait is followed by one frame.
	public static void Run(string line)
	{
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode? key = null;
		switch (a.FirstOrDefault())
		{
			case null:
				return;
			case "show":
				Show();
				return;
			case "pref":
				// The value is tried as int, then float, and is otherwise kept as a string: 2 is
				// stored as an int and false as a string, and each reads back only through its own
				// getter.
				if (int.TryParse(a[2], out int i))
					PlayerPrefs.SetInt(a[1], i);
				else if (float.TryParse(a[2], out float f))
					PlayerPrefs.SetFloat(a[1], f);
				else
					PlayerPrefs.SetString(a[1], a[2]);
				return;
			case "wait":
				// Seconds become frames of 1/30 s, rounded: 0.1 gives 3 frames, 5.5 gives 165 and
				// 0.033 gives 1.
				for (int n = (int)Math.Round(float.Parse(a[1]) * 30); n > 0; n--)
					Engine.Frame(1 / 30f);
				return;
			case "load":
				Application.LoadLevel(a[1]);
				break;
			case "key":
				// The key goes to this command's frame as the released key, so Input.GetKeyUp sees
				// it in that frame only.
				key = Enum.Parse<KeyCode>(a[1]);
				break;
			case "click":
				Find(a[1]).SendMessage(a[2], a.ElementAtOrDefault(3));
				break;
			case "slide":
				Find(a[1]).GetComponent<Slider>().value = float.Parse(a[2]);
				break;
			case "move":
				var t = Find(a[1]).transform;
				t.position = new Vector3(t.position.x, t.position.y, float.Parse(a[2]));
				break;
			case "hit":
			case "crash":
				var target = Find(a[1]);
				// A throwaway object tagged with its own name sits at the target's position;
				// Destroy only queues it, so it is removed at the end of the frame below.
				var other = new GameObject(a[2]) { tag = a[2] };
				other.transform.position = target.transform.position;
				if (a[0] == "hit")
					target.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
				else
					target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
				UnityEngine.Object.Destroy(other);
				break;
			default:
				throw new ArgumentException("unknown command");
		}
		Engine.Frame(1 / 30f, key);
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	// The level, each object active in the hierarchy, the listener volume and every preference.
	static void Show()
	{
		Console.WriteLine("level " + Engine.levels[Application.loadedLevel]);
		foreach (var o in Engine.Active())
		{
			var text = o.GetComponent<Text>();
			var image = o.GetComponent<Image>();
			var slider = o.GetComponent<Slider>();
			Console.WriteLine("  " + o.name + " " + o.transform.position
				+ (text != null ? " text \"" + text.text + "\"" : "")
				+ (image != null ? " sprite " + image.sprite?.name : "")
				+ (slider != null ? " value " + slider.value : ""));
		}
		Console.WriteLine("volume " + AudioListener.volume);
		foreach (var p in PlayerPrefs.keys)
			Console.WriteLine("  " + p.Key + " = " + p.Value);
	}
}
