/*
 * Tests the UI scripts the way Unity would drive them: fields set, Start sent, the clock advanced
 * and the buttons called directly. Shared statics such as the resolution, the loaded level and the
 * camera instance are reset inside each case.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class WindowTests
{
	[Fact]
	public void SplashShowsTheScreensSpritesInTurnThenLoadsMain2()
	{
		// The first sprite shows at Start and again after 0.4s, then #1 and #2; the fourth step,
		// at 1.6s, loads "main2".
		Assert.Equal(new[] { "4:3 #0", "4:3 #0", "4:3 #1", "4:3 #2" }, Splash(1024, 768));
		Assert.Equal(new[] { "16:9 #0", "16:9 #0", "16:9 #1", "16:9 #2" }, Splash(1920, 1080));
	}

	static List<string> Splash(int width, int height)
	{
		Screen.currentResolution = new Resolution { width = width, height = height };
		// A previous run leaves the loaded level set, so it is cleared before the splash starts.
		Application.loadedLevelName = null;
		GameObject go = new GameObject("splash");
		SplashMgr mgr = go.AddComponent<SplashMgr>();
		mgr.splash = go.AddComponent<Image>();
		mgr.splashes43 = Sprites("4:3 #");
		mgr.splashes169 = Sprites("16:9 #");
		go.SendMessage("Start");
		List<string> shown = new List<string> { mgr.splash.sprite.name };
		for (int i = 0; i < 3; i++)
		{
			Time.Advance(0.4f);
			shown.Add(mgr.splash.sprite.name);
		}

		Assert.Null(Application.loadedLevelName);
		Time.Advance(0.4f);
		Assert.Equal("main2", Application.loadedLevelName);
		return shown;
	}

	static Sprite[] Sprites(string prefix)
	{
		return new[] { new Sprite { name = prefix + 0 }, new Sprite { name = prefix + 1 }, new Sprite { name = prefix + 2 } };
	}

	[Fact]
	public void AboutShowsTheVersionAndHides()
	{
		Application.version = "2.3";
		GameObject go = new GameObject("about");
		StdAbout about = go.AddComponent<StdAbout>();
		about.verText = go.AddComponent<Text>();
		go.SendMessage("Start");
		// The expected text is a fixed label, Application.version, and a fixed suffix.
		Assert.Equal("当前版本：2.3.20160606", about.verText.text);
		about.Hide();
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void TipClosesItsParentOnly()
	{
		GameObject window = new GameObject("window");
		TipWnd tip = new GameObject("tip").AddComponent<TipWnd>();
		tip.parent = window;
		tip.Close();
		Assert.False(window.activeSelf);
		// Close turns off the parent only; the tip's own object stays active.
		Assert.True(tip.gameObject.activeSelf);
		tip.parent = null;
		// Close with no parent must not throw.
		tip.Close();
	}

	[Fact]
	public void TorchStartsTheCameraAndToggles()
	{
		Sprite off = new Sprite(), on = new Sprite();
		GameObject go = new GameObject("torch");
		TorchCtrl torch = go.AddComponent<TorchCtrl>();
		torch.image = go.AddComponent<Image>();
		torch.icons = new[] { off, on };
		CameraDevice camera = CameraDevice.Instance = new CameraDevice();
		// With Vuforia off, Start must leave the camera untouched.
		VuforiaRuntimeUtilities.vuforiaEnabled = false;
		go.SendMessage("Start");
		Assert.False(camera.IsInited || camera.IsStarted);
		VuforiaRuntimeUtilities.vuforiaEnabled = true;
		// With no camera instance, Start must still return without throwing.
		CameraDevice.Instance = null;
		go.SendMessage("Start");
		CameraDevice.Instance = camera;
		// With a camera present, Start initialises and starts it and shows the off icon.
		go.SendMessage("Start");
		Assert.Same(off, torch.image.sprite);
		Assert.True(camera.IsInited && camera.IsStarted);
		torch.Toogle();
		Assert.True(CameraDevice.Instance.TorchOn);
		Assert.Same(on, torch.image.sprite);
		torch.Toogle();
		Assert.False(CameraDevice.Instance.TorchOn);
		Assert.Same(off, torch.image.sprite);
	}
}
