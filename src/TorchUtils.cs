/*
 * Static flash-torch switch; opened records the last mode requested, so Toggle alternates between
 * Open and Close.
 */
using UnityEngine;

using Vuforia;

public class TorchUtils{
	public static bool opened = false;
	public static void Open()
	{
		CameraDevice.Instance.SetFlashTorchMode(true);
		opened = true;
	}

	public static void Close()
	{
		CameraDevice.Instance.SetFlashTorchMode(false);
		opened = false;
	}

	public static void Toggle()
	{
		if (!opened)
		{
			Open();
		}
		else
		{
			Close();
		}
	}
}
