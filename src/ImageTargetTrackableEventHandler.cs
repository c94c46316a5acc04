/*
 * Per-image-target handler whose fields are filled at data-set load: the model list, the UI, video
 * and radar objects, and the target's own behaviour.
 */
using UnityEngine;
using Vuforia;

public class ImageTargetTrackableEventHandler : MonoBehaviour
{
	public Models Mod;

	public GameObject ui;

	public GameObject videoplay;

	public GameObject m2DRadar;

	public GameObject radarobj;

	public ImageTargetBehaviour imagetarget;
}
