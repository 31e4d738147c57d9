// The start program: it plays the Unity player's part. It registers the scenes built in code (Scenes.cs),
// loads the main menu and turns the commands typed on standard input into taps, key presses, contacts and
// the calls that the library pieces' callers make. The game runs 50 frames to a real second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Unity.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Seconds per frame: wait turns seconds into frames with it, so 1 second is Math.Round(1 /
	/// 0.02) = 50 frames and 0.5 is 25.
	/// </summary>
	const float FrameSeconds = 0.02f;
	/// <summary>
	/// Trigger objects the truck has entered and not yet left; Step sends each of them
	/// OnTriggerStay every frame. Start clears the list because Engine.Reset destroys the objects
	/// it holds.
	/// </summary>
	static readonly List<GameObject> inside = new List<GameObject>();

	public static void Main()
	{
		Start("Main_Menu");
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start(string scene)
	{
		// Reset comes first, so a new start has no objects, prefs or coroutines left over.
		// Engine.Frame ends by building any pending scene, so this zero-second frame lets the load
		// happen without moving game time.
		Engine.Reset();
		inside.Clear();
		Scenes.Register();
		Application.LoadLevel(scene);
		Engine.Frame(0);
	}

	public static void Do(string line)
	{
		// Only the first space splits, so the argument keeps its spaces: "click Watch Video" gives
		// the command "click" and the button name "Watch Video".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "":
				break;
			case "click":
				Click(arg);
				break;
			case "key" when arg == "escape":
				Engine.Press(KeyCode.Escape);
				Step();
				break;
			// Parsed with the invariant culture, so "0.5" reads the same under every locale and
			// gives 25 frames. A value under 0.01 rounds to no frame at all.
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Step();
				break;
			case "show":
				foreach (var root in Engine.objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList()) Show(root.transform, 0);
				Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
				break;
			case "hit":
				Hit(arg);
				break;
			case "enter":
			case "leave":
				Trigger(arg, words[0] == "enter");
				break;
			case "adnetworks":
				AdNetworks(arg);
				break;
			case "supersonic":
				Supersonic(arg.Split(' '));
				break;
			case "store":
				Store(arg);
				break;
			default:
				Console.WriteLine("Unknown command: " + line.Trim());
				break;
		}
	}

	/// <summary>One frame, with the truck still touching every trigger it is in.</summary>
	static void Step()
	{
		// Loops over a copy of the list. A trigger that is hidden or whose collider is off gets no
		// OnTriggerStay but stays listed, so it is touched again once it is back.
		foreach (var thing in inside.ToList())
		{
			if (thing.activeInHierarchy && thing.GetComponent<Collider>().enabled) Touch(thing, "OnTriggerStay");
		}
		Engine.Frame(FrameSeconds);
	}

	static void Click(string name)
	{
		// Find only sees objects active in the hierarchy, so a button inside a hidden dialog reads
		// as not on screen. A button that isn't interactable is refused, and no frame passes.
		var button = GameObject.Find(name)?.GetComponent<Button>();
		if (button == null || !button.interactable)
		{
			Console.WriteLine("Can't tap " + name + (button == null ? ": no such button on screen" : ": locked"));
			return;
		}
		button.onClick.Invoke();
		Step();
	}

	static void Show(Transform t, int depth)
	{
		var text = t.GetComponent<Text>();
		var button = t.GetComponent<Button>();
		// Indents two spaces a level, then adds ": " and the text for a Text. For a non-button,
		// button?.interactable is null, which is not false, so only real buttons can show "
		// (locked)".
		Console.WriteLine(new string(' ', 2 * depth) + t.gameObject.name + (text != null ? ": " + text.text : "") + (button?.interactable == false ? " (locked)" : ""));
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1);
		}
	}

	static GameObject Thing(string name)
	{
		var thing = GameObject.Find(name);
		// Touching needs the truck on screen, which only the level scenes build. The target needs
		// a collider, because Step and Contact read it.
		if (GameObject.Find("Truck") != null && thing?.GetComponent<Collider>() != null) return thing;
		Console.WriteLine("Nothing named " + name + " for the truck to touch");
		return null;
	}

	static void Touch(GameObject thing, string message)
	{
		var truck = GameObject.Find("Truck");
		// The truck gets the message first, then the thing. Each side is handed the other side:
		// its Collider for trigger messages, or a Collision wrapping it for collision messages.
		truck.SendMessage(message, Contact(thing, message));
		thing.SendMessage(message, Contact(truck, message));
	}

	static object Contact(GameObject g, string message) => message.Contains("Trigger") ? g.GetComponent<Collider>() : new Collision(g);

	static void Hit(string name)
	{
		var thing = Thing(name);
		if (thing == null) return;
		Touch(thing, "OnCollisionEnter");
		Step();
		Touch(thing, "OnCollisionExit");
	}

	static void Trigger(string name, bool enter)
	{
		var thing = Thing(name);
		if (thing == null) return;
		if (enter)
		{
			// The enter message goes out before the thing is listed, so the Step below already
			// sends it one OnTriggerStay.
			Touch(thing, "OnTriggerEnter");
			inside.Add(thing);
		}
		else if (inside.Remove(thing))
		{
			Touch(thing, "OnTriggerExit");
		}
		Step();
	}

	/// <summary>The ad SDK's part: it creates each adapter, initializes it, requests an ad and shows it.</summary>
	static void AdNetworks(string adUnitId)
	{
		foreach (var network in new AdNetwork[] { new CAFacebookInterstitial(), new CAFacebookRewardedVideo() })
		{
			string name = network.GetType().Name;
			network.adIDs["adUnitID"] = adUnitId;
			// The initializer is an iterator drained here at once, with no frames between its
			// steps, so nothing it yields makes it wait.
			for (var steps = network.initialize("ConsoliAds", "device", true); steps.MoveNext();) { }
			Console.WriteLine(name + " initialized: " + network.isInitialized);
			network.requestAd();
			// One frame passes between the request and the check, so a load answered by a
			// coroutine on the next frame is in before isAdAvailable is asked.
			Step();
			Console.WriteLine(name + " available: " + network.isAdAvailable());
			Console.WriteLine(name + " showAd: " + network.showAd());
		}
	}

	static void Supersonic(string[] args)
	{
		if (args.Length != 2 || !bool.TryParse(args[1], out bool consent))
		{
			Console.WriteLine("Usage: supersonic <appKey> <true|false>");
			return;
		}
		CASupersonicManager.Instance.setUserConsent(consent);
		CASupersonicManager.Instance.startSupersonic(args[0]);
	}

	/// <summary>A deflate writer's part: stored blocks into fresh 32-byte arrays, then the empty final block.</summary>
	static void Store(string text)
	{
		var bytes = Encoding.UTF8.GetBytes(text);
		var input = new DeflateInput { Buffer = bytes, Count = bytes.Length };
		var encoder = new CopyEncoder();
		var output = new OutputBuffer();
		var stream = new MemoryStream();
		while (input.Count > 0) WriteBlock(encoder, input, output, stream, false);
		WriteBlock(encoder, null, output, stream, true);
		stream.Position = 0;
		using var inflater = new DeflateStream(stream, CompressionMode.Decompress);
		Console.WriteLine("Reads back: " + new StreamReader(inflater).ReadToEnd());
	}

	static void WriteBlock(CopyEncoder encoder, DeflateInput input, OutputBuffer output, Stream stream, bool isFinal)
	{
		// Each block gets a fresh 32-byte array. UpdateBuffer resets the write position to 0, so
		// BytesWritten counts only this block's bytes. Bits not yet flushed stay in the
		// OutputBuffer and go into the next array.
		var block = new byte[32];
		output.UpdateBuffer(block);
		encoder.GetBlock(input, output, isFinal);
		stream.Write(block, 0, output.BytesWritten);
		Console.WriteLine("Block: " + Convert.ToHexString(block, 0, output.BytesWritten));
	}
}
