// The start: the host's part for SndMachineScript on the Unity stand-in in stubs/. It builds the
// scene, then reads typed lines, `click X Y` (screen pixels) or `wait SECONDS`, runs the frames,
// and after each line prints what a user sees and hears.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>A 1920x1080 screen and a "Main Camera" with the listener and the script, its
	/// textures and beat clips blank placeholders.</summary>
	public static SndMachineScript Build()
	{
		Engine.Reset();
		Screen.width = 1920;
		Screen.height = 1080;
		var camera = new GameObject { name = "Main Camera" };
		camera.AddComponent<AudioListener>();
		var script = camera.AddComponent<SndMachineScript>();
		script.backgroundTex = script.blackBlend = script.backBeatButt = script.backButtRect = script.exitButtRect
			= script.maleButt = script.femaleButt = script.sndButt = new Texture2D();
		script.backSndTyp_01 = new AudioClip { name = "Beat_01", length = 2 };
		script.backSndTyp_02 = new AudioClip { name = "Beat_02", length = 2 };
		script.backSndTyp_03 = new AudioClip { name = "Beat_03", length = 2 };
		return script;
	}

	/// <summary>Runs one typed line; false where it cannot be read.</summary>
	public static bool Step(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		bool Number(int i, out float n) => float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n) && n >= 0;
		if (words.Length == 3 && words[0] == "click" && Number(1, out x) && Number(2, out y))
		{
			Engine.click = new Vector2(x, y);
			Engine.Frame();
		}
		else if (words.Length == 2 && words[0] == "wait" && Number(1, out x))
			for (int frames = (int)Math.Round(x / Time.deltaTime); frames > 0 && !Application.hasQuit; frames--)
				Engine.Frame();
		else
			return false;
		return true;
	}

	public static string Show(SndMachineScript script)
	{
		var sounds = script.gameObject.components.OfType<AudioSource>().Where(a => a.isPlaying)
			.Select(a => FormattableString.Invariant($"{a.clip.name} at {a.volume:0.0}"));
		return FormattableString.Invariant($"{Time.time:0.00}s  black {script.alpha01:0.00}  beat button {script.alpha02:0.0}  playing: ")
			+ (sounds.Any() ? string.Join(", ", sounds) : "nothing") + (Application.hasQuit ? "  (quit)" : "");
	}

	public static void Main()
	{
		var script = Build();
		for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null; )
			Console.WriteLine(Step(line) ? Show(script) : "usage: click X Y (screen pixels) | wait SECONDS");
	}
}
