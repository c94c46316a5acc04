// The start: plays Unity's part for the scripts' windows, with the real classes of src/ and the stand-ins
// of stubs/. It makes the scenes' objects, sets the fields that Unity's editor would, sends Start, moves
// the clock on and clicks the buttons.
using System;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Program
{
	/// <summary>
	/// Returns 2 when the arguments are wrong and 0 once every scene has run; all output goes to
	/// the console.
	/// </summary>
	public static int Main(string[] args)
	{
		int width, height;
		// Both arguments must parse as integers, as in "1024 768"; any other count or form prints
		// the usage line.
		if (args.Length != 2 || !int.TryParse(args[0], out width) || !int.TryParse(args[1], out height))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- WIDTH HEIGHT");
			return 2;
		}

		// The splash reads this resolution to choose its sprite set: WindowTests expects 1024x768
		// to show the 4:3 sprites and 1920x1080 the 16:9 ones.
		Screen.currentResolution = new Resolution { width = width, height = height };

		// The splash scene.
		GameObject splashScene = new GameObject("splash");
		SplashMgr splashMgr = splashScene.AddComponent<SplashMgr>();
		// These fields stand for the editor's settings and must be set before Start is sent.
		splashMgr.splash = splashScene.AddComponent<Image>();
		splashMgr.splashes43 = Sprites("splash 4:3 #");
		splashMgr.splashes169 = Sprites("splash 16:9 #");
		// SendMessage finds Start by reflection on each component, private or public, and calls
		// it.
		splashScene.SendMessage("Start");
		Console.WriteLine("t=0.0s splash shows: " + splashMgr.splash.sprite.name);
		// Each Advance runs the InvokeRepeating calls that are due; the loop ends when one of them
		// calls Application.LoadLevel, which sets loadedLevelName (WindowTests sees "main2" after
		// four steps of 0.4s).
		while (Application.loadedLevelName == null)
		{
			Time.Advance(0.4f);
			Console.WriteLine("t={0:0.0}s splash shows: {1}", Time.time, splashMgr.splash.sprite.name);
		}

		Console.WriteLine("level loaded: " + Application.loadedLevelName);

		// The main scene.
		GameObject about = new GameObject("about");
		StdAbout stdAbout = about.AddComponent<StdAbout>();
		stdAbout.verText = about.AddComponent<Text>();
		about.SendMessage("Start");
		Console.WriteLine("about text: " + stdAbout.verText.text);
		// Hide turns off the about object itself, so activeSelf prints False.
		stdAbout.Hide();
		Console.WriteLine("about window active after Hide: " + about.activeSelf);

		GameObject tipWindow = new GameObject("tip window");
		// The tip sits on its own object; Close turns off only the one assigned to parent.
		TipWnd tip = new GameObject("tip").AddComponent<TipWnd>();
		tip.parent = tipWindow;
		tip.Close();
		Console.WriteLine("tip window active after Close: " + tipWindow.activeSelf);

		GameObject torch = new GameObject("torch");
		TorchCtrl torchCtrl = torch.AddComponent<TorchCtrl>();
		torchCtrl.image = torch.AddComponent<Image>();
		// Index 0 is the off icon and index 1 the on icon, as shown after Start and after the
		// first Toogle.
		torchCtrl.icons = new Sprite[] { new Sprite { name = "torch off icon" }, new Sprite { name = "torch on icon" } };
		torch.SendMessage("Start");
		Console.WriteLine("torch after Start: camera started {0}, icon {1}", CameraDevice.Instance.IsStarted, torchCtrl.image.sprite.name);
		// Two toggles turn the torch on and then off again.
		for (int i = 0; i < 2; i++)
		{
			torchCtrl.Toogle();
			Console.WriteLine("torch after Toogle: torch on {0}, icon {1}", CameraDevice.Instance.TorchOn, torchCtrl.image.sprite.name);
		}

		return 0;
	}

	static Sprite[] Sprites(string prefix)
	{
		return new Sprite[] { new Sprite { name = prefix + 0 }, new Sprite { name = prefix + 1 }, new Sprite { name = prefix + 2 } };
	}
}
