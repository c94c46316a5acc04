/*
 * Torch button: starts the Vuforia camera when available, then flips the flash through TorchUtils
 * and shows icon 1 when on, icon 0 when off.
 */
using UnityEngine;
using UnityEngine.UI;

using Vuforia;

public class TorchCtrl : MonoBehaviour {
	public Sprite[] icons;
	public Image image;
	// Use this for initialization
	void Start () {
		if (VuforiaRuntimeUtilities.IsVuforiaEnabled() && CameraDevice.Instance != null)
		{
			CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
			CameraDevice.Instance.Start();
		}
		image.sprite = icons [0];
	}

	public void Toogle(){
		TorchUtils.Toggle ();
		if (TorchUtils.opened) {
			image.sprite = icons [1];
		} else {
			image.sprite = icons [0];
		}
	}
}
