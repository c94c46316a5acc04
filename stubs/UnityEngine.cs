// Stand-in for the Unity engine (UnityEngine), which is not on these machines: a plain stand-in, not a rebuild.
// Only the members that src/ and the example call, plus the clock (Time.Advance) and the settable
// Screen and Application values through which a host plays Unity's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o)
		{
			return (object)o != null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)original.Copy();
		}

		protected virtual Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		List<Component> components = new List<Component>();

		public Transform transform = new Transform();

		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		// Calls the method of that name on each component, private ones too, as Unity calls Start.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				c.Call(methodName);
			}
		}

		protected override Object Copy()
		{
			GameObject go = new GameObject(name);
			go.SetActive(activeSelf);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		internal void Call(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(this, null);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Time.Queue(this, methodName, time, repeatRate);
		}
	}

	// Unity's clock; here the host moves it on with Advance, which runs each due InvokeRepeating call.
	public static class Time
	{
		class Invoke
		{
			public Component target;
			public string method;
			public float due;
			public float rate;
		}

		static List<Invoke> invokes = new List<Invoke>();

		public static float time;

		internal static void Queue(Component target, string method, float delay, float rate)
		{
			invokes.Add(new Invoke { target = target, method = method, due = time + delay, rate = rate });
		}

		internal static void Clear()
		{
			invokes.Clear();
		}

		public static void Advance(float seconds)
		{
			time += seconds;
			foreach (Invoke i in invokes.ToArray())
			{
				while (i.due <= time && invokes.Contains(i))
				{
					i.due += i.rate;
					i.target.Call(i.method);
				}
			}
		}
	}

	public class Transform
	{
		public Transform parent;
		public Vector3 position;
		public Vector3 localScale = Vector3.one;

		public void SetParent(Transform p)
		{
			parent = p;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 zero
		{
			get { return new Vector3(); }
		}

		public static Vector3 one
		{
			get { return new Vector3 { x = 1, y = 1, z = 1 }; }
		}
	}

	public class Sprite : Object
	{
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android,
	}

	public static class Application
	{
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string streamingAssetsPath = dataPath + "/StreamingAssets";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentData");
		public static string version = "1.0";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;
		public static string openedURL;

		// Loading a level ends the scene's objects, and so their InvokeRepeating calls.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Time.Clear();
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("open url " + url);
		}
	}

	// Fetches at once: file:// URLs from disk, http(s) through HttpClient.
	public class WWW : IDisposable
	{
		public string text;
		public string error;
		public AssetBundle assetBundle;

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					text = File.ReadAllText(url.Substring("file://".Length));
				}
				else
				{
					using (HttpClient client = new HttpClient())
					{
						text = client.GetStringAsync(url).Result;
					}
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public void Dispose()
		{
		}
	}

	// A bundle file of this stand-in is text naming its assets, one a line.
	public class AssetBundle : Object
	{
		List<string> assets;

		public static AssetBundle CreateFromFile(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}

			return new AssetBundle { assets = new List<string>(File.ReadAllLines(path)) };
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return assets.Contains(name) ? new GameObject(name) as T : null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			assets.Clear();
		}
	}

	// Stands in for the Java plug-in that Utils.Refresh calls: scanMedia answers whether the file exists.
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)(methodName == "scanMedia" && File.Exists((string)args[0]));
		}

		public void Dispose()
		{
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}
}
