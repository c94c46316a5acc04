// Stand-in for Vuforia, the AR camera SDK (a device), which is not on these machines: a plain stand-in.
// The camera keeps what it was told; a data set is read from the image targets named in its XML.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
	public static class VuforiaRuntimeUtilities
	{
		// The stand-in runs as an enabled Vuforia; a host may turn it off.
		public static bool vuforiaEnabled = true;

		public static bool IsVuforiaEnabled()
		{
			return vuforiaEnabled;
		}
	}

	public class CameraDevice
	{
		public enum CameraDirection
		{
			CAMERA_DEFAULT,
		}

		public static CameraDevice Instance = new CameraDevice();

		public bool IsInited { get; private set; }
		public bool IsStarted { get; private set; }
		public bool TorchOn { get; private set; }

		public bool Init(CameraDirection direction)
		{
			IsInited = true;
			return true;
		}

		public bool Start()
		{
			IsStarted = true;
			return true;
		}

		public bool SetFlashTorchMode(bool on)
		{
			TorchOn = on;
			return true;
		}
	}

	public class TrackerManager
	{
		public static TrackerManager Instance = new TrackerManager();

		ObjectTracker objectTracker = new ObjectTracker();
		StateManager stateManager = new StateManager();

		public T GetTracker<T>() where T : class
		{
			return objectTracker as T;
		}

		public StateManager GetStateManager()
		{
			return stateManager;
		}
	}

	public class ObjectTracker
	{
		public bool Start()
		{
			return true;
		}

		public DataSet CreateDataSet()
		{
			return new DataSet();
		}

		// Makes a GameObject with an ImageTargetBehaviour for each image target of the data set.
		public bool ActivateDataSet(DataSet ds)
		{
			foreach (string target in ds.targets)
			{
				ImageTargetBehaviour itb = new GameObject("ImageTarget").AddComponent<ImageTargetBehaviour>();
				itb.TrackableName = target;
				TrackerManager.Instance.GetStateManager().behaviours.Add(itb);
			}

			return true;
		}
	}

	public class StateManager
	{
		internal List<TrackableBehaviour> behaviours = new List<TrackableBehaviour>();

		public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
		{
			return behaviours;
		}
	}

	public static class VuforiaUnity
	{
		public enum StorageType
		{
			STORAGE_ABSOLUTE,
		}
	}

	public class DataSet
	{
		internal List<string> targets = new List<string>();

		// False when the file is missing or no XML; else the names of its <ImageTarget name="..."> elements.
		public bool Load(string path, VuforiaUnity.StorageType storageType)
		{
			if (!File.Exists(path))
			{
				return false;
			}

			try
			{
				foreach (XElement e in XDocument.Load(path).Descendants("ImageTarget"))
				{
					targets.Add((string)e.Attribute("name"));
				}
			}
			catch (XmlException)
			{
				return false;
			}

			return true;
		}
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public string TrackableName { get; internal set; }
	}

	public class ImageTargetBehaviour : TrackableBehaviour
	{
	}
}
