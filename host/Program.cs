/*
 * Host example: does the engine's host part for the scenes that src/Scene.cs builds. It loads the
 * scene named by its argument (Main, Basics or Sequences), runs the first frame, then runs the
 * commands read from standard input, one a line; see the README.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Simulated seconds per frame; wait converts seconds into frames of this length.
const float FRAME = 1 / 30f;
string scene = args.Length > 0 ? args[0] : "Main";
if (scene == "Basics") Scene.LoadBasics();
else if (scene == "Sequences") Scene.LoadSequences();
else Scene.LoadMain();
// Engine.Frame runs Start on enabled behaviours here, before any command reaches them.
Engine.Frame(FRAME);

string line;
// Ends at end of input or when Application.Quit sets Engine.quitting.
while (!Engine.quitting && (line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// GameObject.Find skips inactive objects, so tap and send report them as missing.
	GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
	switch (words.FirstOrDefault())
	{
		case "wait":
			// Example: wait 1 runs 30 frames, and wait 0.01 rounds to none; a quit stops it early.
			for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME); i > 0 && !Engine.quitting; i--)
				Engine.Frame(FRAME);
			break;
		case "tap":
			// Listeners run at once, without a frame; what they start moves only at the next wait,
			// key or screen.
			Button button = target?.GetComponent<Button>();
			if (button == null) Console.WriteLine("no button " + words[1]);
			else button.onClick.Invoke();
			break;
		case "key":
			// Any word but menu means Escape; the two frames let the game see the key held, then
			// released.
			Engine.PressKey(words[1] == "menu" ? KeyCode.Menu : KeyCode.Escape);
			Engine.Frame(FRAME);
			Engine.Frame(FRAME);
			break;
		case "screen":
			Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), true);
			Engine.Frame(FRAME);
			break;
		case "send":
			// The optional third word goes as a string, else null, to every component with that
			// method.
			if (target == null) Console.WriteLine("no object " + words[1]);
			else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
			break;
		// Must stay above plain show, which would also match show NAME.
		case "show" when words.Length > 1:
			Show(words[1]);
			break;
		case "show":
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != ""))
				Console.WriteLine(text.gameObject.name + ": " + text.text);
			// Only buttons whose image is enabled, has alpha above zero and is a raycast target
			// are listed.
			Console.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>()
				.Where(b => b.image.enabled && b.image.color.a > 0 && b.image.raycastTarget).Select(b => b.gameObject.name)));
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("commands: wait SECONDS, tap NAME, key escape|menu, screen WIDTH HEIGHT, send OBJECT METHOD [ARG], show [NAME], quit");
			break;
	}
}
// Prefs reach the file only here, after the loop ends.
PlayerPrefs.Save();

static void Show(string name)
{
	// Includes inactive objects, unlike GameObject.Find; the first object with the name is shown.
	Transform found = UnityEngine.Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.gameObject.name == name);
	if (found == null)
	{
		Console.WriteLine("no object " + name);
		return;
	}
	Console.WriteLine(name + ": active " + found.gameObject.activeInHierarchy + ", position " + found.position
		+ ", scale " + found.localScale + ", rotation " + found.eulerAngles);
	Text text = found.GetComponent<Text>();
	if (text != null) Console.WriteLine("  text \"" + text.text + "\", enabled " + text.enabled);
	Image image = found.GetComponent<Image>();
	if (image != null) Console.WriteLine("  sprite " + image.sprite?.name + ", alpha " + image.color.a + ", enabled " + image.enabled);
	Camera camera = found.GetComponent<Camera>();
	if (camera != null) Console.WriteLine("  camera rect " + camera.rect);
	CanvasScaler scaler = found.GetComponent<CanvasScaler>();
	if (scaler != null) Console.WriteLine("  reference resolution " + scaler.referenceResolution + ", match " + scaler.matchWidthOrHeight);
}
