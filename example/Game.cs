// Does Unity's part for the game, in place of the editor's scene and the player: builds the scene's objects,
// runs the frames and passes the player's input in, one command a line from standard input.
using System;
using System.Globalization;
using System.Reflection;
using Devices;
using Sound;
using Transmission;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Builds the scene once, then hands each line of standard input to Command until the input
	/// ends, when ReadLine gives null.
	/// </summary>
	public static void Main()
	{
		Load();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Command(line);
		}
	}

	// The scene as the editor would hold it, each field set as the inspector would; then its first frame.
	public static void Load()
	{
		// Clears the objects and coroutines of any earlier scene and sets time to 0, so the
		// objects made below are the whole scene.
		Engine.LoadScene();
		// The camera sits at x = y = 0, so a screen point maps to the world point with the same x
		// and y, and z becomes -10.
		Place("Main Camera", 0f, 0f).AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		Place("AudioClipRegistry", 0f, 0f).AddComponent<AudioClipRegistry>();
		GameObject music = Place("BGMusicController", 0f, 0f);
		// Set writes a field by reflection, whether or not it is public, so the other controllers'
		// fields are filled the same way; the name must match the field exactly.
		music.AddComponent<BGMusicController>().bgSource = music.AddComponent<AudioSource>();
		GameObject numbers = Place("NumberSoundController", 0f, 0f);
		Set(numbers.AddComponent<NumberSoundController>(), "radioNoiseSource", numbers.AddComponent<AudioSource>());
		GameObject noise = Place("RadioNoiseController", 0f, 0f);
		Set(noise.AddComponent<RadioNoiseController>(), "radioNoiseSource", noise.AddComponent<AudioSource>());

		foreach (CLocation.ELocation location in Enum.GetValues<CLocation.ELocation>())
		{
			// One station per ELocation, named by LocationEnumToString: eLOC_PARIS gives an object
			// named "paris".
			Place(CLocation.LocationEnumToString(location), 0f, 0f).AddComponent<NumbersStation>().CurrentLocation = location;
		}

		string[] sockets = { "RadioOut", "RadioIn", "SpeakerSocket", "KeyboardSocket", "LedSocket", "DisplaySocket", "SineSocket" };
		for (int i = 0; i < sockets.Length; i++)
		{
			// The sockets lie 2 apart on y = 0, at x = 0 to 12. The pointer picks an object within
			// 0.5 in x and y, so each socket is found alone.
			GameObject socket = Place(sockets[i], 2f * i, 0f);
			// Without a collider, neither the mouse messages nor a rigidbody's overlap search
			// would find the socket.
			socket.AddComponent<Collider2D>();
			socket.AddComponent<Socket>();
		}

		// At y = 4 the knob is clear of the sockets at y = 0 and the jacks at y = -4.
		GameObject knobObject = Place("Knob", 0f, 4f);
		knobObject.AddComponent<Collider2D>();
		Knob knob = knobObject.AddComponent<Knob>();
		knob.ImageKnob = knobObject.AddComponent<Image>();
		HamRadio radio = Place("HamRadio", 0f, 0f).AddComponent<HamRadio>();
		Set(radio, "FrequencyKnob", knob);
		Set(radio, "OutSocket", SocketNamed("RadioOut"));
		Set(radio, "InSocket", SocketNamed("RadioIn"));
		Set(radio, "First", Place("First", 0f, 0f).AddComponent<Text>());
		Set(radio, "Second", Place("Second", 0f, 0f).AddComponent<Text>());

		Speaker speaker = Place("Speaker", 0f, 0f).AddComponent<Speaker>();
		speaker.connectedSnapshot = new AudioMixerSnapshot { name = "Connected" };
		speaker.disconnectedSnapshot = new AudioMixerSnapshot { name = "Disconnected" };
		speaker.Connected = SocketNamed("SpeakerSocket");
		Place("Keyboard", 0f, 0f).AddComponent<Keyboard>().Connected = SocketNamed("KeyboardSocket");
		GameObject led = Place("Led", 0f, 0f);
		led.AddComponent<SpriteRenderer>();
		led.AddComponent<Led>().Connected = SocketNamed("LedSocket");
		GameObject display = Place("Display", 0f, 0f);
		display.AddComponent<Text>();
		display.AddComponent<Display>().Source = SocketNamed("DisplaySocket");
		Place("SocketValueSwapper", 0f, 0f).AddComponent<SocketValueSwapper>().Target = SocketNamed("SineSocket");

		// A single segment object is handed to all three cables.
		GameObject segment = Place("CableSegment", 0f, -10f);
		segment.AddComponent<Rigidbody2D>();
		segment.AddComponent<HingeJoint2D>();
		for (int i = 1; i <= 3; i++)
		{
			Cable cable = Place("Cable" + i, 0f, 0f).AddComponent<Cable>();
			Set(cable, "CableSegment", segment);
			// Cable i gets its ends at x = 4i - 4 and 4i - 2 on y = -4. Cable 2, for example, gets
			// x = 4 and 6, so no two jacks are within reach of each other.
			cable.Port1 = PlaceJack("Jack" + i + "a", 4f * i - 4f);
			cable.Port2 = PlaceJack("Jack" + i + "b", 4f * i - 2f);
		}

		Place("TaskManager", 0f, 0f).AddComponent<TaskManager>();
		// The first frame runs every behaviour's Start at time 0, in the order the objects were
		// made.
		Engine.Frame();
	}

	public static void Command(string line)
	{
		// Splits off only the first word, so "type" gets the rest of the line with its spaces
		// kept. An empty line gives "", which falls to the usage text.
		string[] words = line.Trim().Split(' ', 2);
		string[] args = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		switch (words[0])
		{
			case "scroll":
				Input.mousePosition = PositionOf(args[0]);
				// The invariant culture reads "0.5" with a dot in any locale. The frame clears the
				// wheel afterwards, so the turn lasts one frame.
				Input.scrollWheel = float.Parse(args[1], CultureInfo.InvariantCulture);
				Engine.Frame();
				break;
			case "drag":
				Input.mousePosition = PositionOf(args[0]);
				// Three frames. The first presses on the object under the pointer and gets
				// OnMouseDown and OnMouseDrag. The second drags it over the target. The third
				// releases it, and OnMouseUp goes to the object first pressed.
				Input.mouseHeld = true;
				Engine.Frame();
				Input.mousePosition = PositionOf(args[1]);
				Engine.Frame();
				Input.mouseHeld = false;
				Engine.Frame();
				break;
			case "type":
				// The newline ends the typed text. The frame clears inputString, so it is seen in
				// one frame only.
				Input.inputString = (words.Length > 1 ? words[1] : string.Empty) + "\n";
				Engine.Frame();
				break;
			case "wait":
				// The end time is fixed once, and each frame adds 0.02 s. From time 0, "wait 1"
				// runs about 50 frames, while "wait 0" runs none.
				for (float end = Time.time + float.Parse(args[0], CultureInfo.InvariantCulture); Time.time < end;)
				{
					Engine.Frame();
				}
				break;
			default:
				Console.WriteLine("Commands: scroll <object> <amount>, drag <jack> <object>, type <text>, wait <seconds>");
				break;
		}
	}

	static GameObject Place(string name, float x, float y)
	{
		GameObject placed = new GameObject(name);
		placed.transform.position = new Vector3(x, y, 0f);
		return placed;
	}

	static Jack PlaceJack(string name, float x)
	{
		GameObject placed = Place(name, x, -4f);
		placed.AddComponent<Rigidbody2D>();
		placed.AddComponent<SpriteRenderer>();
		placed.AddComponent<Collider2D>();
		Jack jack = placed.AddComponent<Jack>();
		jack.plugged = new Sprite { name = "plugged" };
		jack.unplugged = new Sprite { name = "unplugged" };
		return jack;
	}

	static Socket SocketNamed(string name) => GameObject.Find(name).GetComponent<Socket>();

	// Where no object has that name, the pointer goes to empty space.
	static Vector3 PositionOf(string name) => GameObject.Find(name)?.transform.position ?? new Vector3(-20f, -20f, 0f);

	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
