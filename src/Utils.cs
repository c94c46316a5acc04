/*
 * Static helpers shared across the app: file locations under Application.persistentDataPath and
 * the streaming assets, logging gated by the loaded config's Debug flag, file writing, version
 * comparison, XML config parsing into AppCfg, and Vuforia setup that loads a dataset and attaches
 * an event handler to each image target. Log and Err read Singleton<AppMgr>.Instance.App, so they
 * stay silent until a config has been loaded. LoadModels fills ModMgr with one inactive GameObject
 * per non-video model, keyed by Name.
 */
using UnityEngine;
using System.Collections;
using Vuforia;
using UnityEngine.UI;
using System.Security;
using Mono.Xml;
using System;
using System.IO;
using System.Collections.Generic;

public static class Utils
{
	public static string DataSetZipPath;

	public static string DataSetPath;

    public static string CfgURL;

    public static string CfgIOPath;

    public static string AppUrl;

	public static string ScreenCaptureName;
	
	public static string ScreenCapturePath;




	/// <summary>
	/// Every local path is rooted at Application.persistentDataPath; DownloadText always writes to
	/// CfgIOPath.
	/// </summary>
	static Utils()
    {
		DataSetZipPath = Application.persistentDataPath + "/arthat.zip";
		DataSetPath = Application.persistentDataPath + "/arthat.xml";

		CfgURL = "http://cdn.example/art.xml";
		CfgIOPath = Application.persistentDataPath + "/art.xml";
        AppUrl = "http://app-cdn.example/app.xml";
        

		ScreenCaptureName = "sc.png";
		ScreenCapturePath = Application.persistentDataPath + "/" + ScreenCaptureName;
    }

	public static void Err(object msg)
	{
		AppCfg app = Singleton<AppMgr>.Instance.App;
        if (app == null)
        {
            return;
        }
		
		// Only the exact string "true" enables output; "True" or "1" keeps it silent.
		if (app.Cfg.Debug == "true")
		{
			Debug.LogError(msg);
		}
	}

	public static void Log(object msg)
	{
		AppCfg app = Singleton<AppMgr>.Instance.App;
        if (app == null)
        {
            return;
        }
		
		if (app.Cfg.Debug == "true")
		{
			Debug.Log(msg);
		}
	}

	public static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

	public static bool IsIOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

	/// <summary>
	/// Builds a URL to a file shipped in streaming assets. On Android the file sits inside the
	/// package and needs the jar:file scheme, on iOS it lives under Raw in the data path, and
	/// elsewhere streamingAssetsPath is used directly.
	/// </summary>
	public static string P (string raw)
    {
		if (IsAndroid) {            
			return "jar:file://" + Application.dataPath + "!/assets/" + raw;
		} else if (IsIOS) {
			return "file:///" + Application.dataPath + "/Raw/" + raw;
		}

		return "file:///" + Application.streamingAssetsPath + "/" + raw;
    }

	public static string BuiltinCfg 
	{
		get
		{
			return "file://" + Application.streamingAssetsPath + "/art.xml";
		}
	}

    public static string Attr(SecurityElement se, string name)
    {
        return se.Attribute(name);
	}

	public static string CfgTag 
	{
		get
		{
			return "cfg";
		}
	}

	public static string ServerTag 
	{
		get 
		{
			return "server";
		}
	}

	/// <summary>
	/// CfgPath and ModelsPath share the base "cfg" and differ only in the tag value; CfgPathRaw is
	/// that base without a tag.
	/// </summary>
	public static string CfgPath {
		get
		{
			return string.Format("{0}/cfg?tag={1}", Application.persistentDataPath, CfgTag);
		}
	}

	public static string ServerPath
	{
		get
		{
			return string.Format("{0}/svr?tag={1}", Application.persistentDataPath, ServerTag);
		}
	}

	public static string ModelsPath
	{
		get
		{
			return string.Format("{0}/cfg?tag={1}", Application.persistentDataPath, "models");
		}
	}

	public static string CfgPathRaw
	{
		get 
		{
			return string.Format("{0}/cfg", Application.persistentDataPath);
		}
	}

	public static string DataSetURL
	{
		get
		{
			return "http://cdn.example/arthat.zip";
		}
	}

	public static string GetPath(string filename)
	{
		return string.Format("{0}/{1}", Application.persistentDataPath, filename);
	}

	public static string GetWWWPath(string filename)
	{
		return string.Format("file:///{0}", GetPath(filename));
	}

	public static void D(GameObject o)
	{
		if (o)
		{
			o.SetActive(false);
		}
	}

	public static void E(GameObject o)
	{
		if (o)
		{
			o.SetActive(true);
		}
	}

	/// <summary>
	/// Coroutine that yields until the request finishes, then writes the response text to CfgIOPath
	/// whatever the URL was. On error it logs and writes nothing.
	/// </summary>
	public static IEnumerator DownloadText(string url)
	{
		using (WWW w = new WWW(url))
		{
			yield return w;
			
			if (w.error != null)
			{
				Debug.LogError("failed to download " + url);
				yield break;
			}
			
			Utils.WriteText(w.text, CfgIOPath);
			
			if (w.assetBundle)
			{
				w.assetBundle.Unload(true);
			}
		}
	}

    /// <summary>
    /// Deletes any existing file before writing and returns false on any exception, reporting it
    /// through Err, which only logs in debug mode.
    /// </summary>
    public static bool Write(byte[] bs, string path)
    {
        string par = Path.GetDirectoryName(path);
        try
        {
            if (!Directory.Exists(par))
            {
                Directory.CreateDirectory(par);
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate))
            {
                using (BinaryWriter w = new BinaryWriter(fs))
                {
                    w.Write(bs);
                }

                Utils.Log("write file " + path + " is successful");
            }

            return true;
        }
        catch
        {
            Utils.Err("write binary to " + path + " is failed");
        }

        return false;
    }

	/// <summary>
	/// Unlike Write, exceptions here are not caught and reach the caller.
	/// </summary>
	public static void WriteText(string text, string path)
	{
		string par = Path.GetDirectoryName(path);
		if (!Directory.Exists(par))
		{
			Directory.CreateDirectory(par);
		}
		if (File.Exists(path))
		{
			File.Delete(path);
		}

		using (StreamWriter sw = new StreamWriter(path))
		{
			sw.Write(text);
		}
        
		UnityEngine.Debug.Log("dalretor: write text file " + text + " is successful");
	}

	/// <summary>
	/// Both strings must be whole integers: "3" and "5" give true, "5" and "5" give false, and
	/// "1.2" makes Convert throw, which is caught and gives false.
	/// </summary>
	public static bool HasUpdate(string l, string r)
	{
        try
        {
            int ll = Convert.ToInt32(l);
            int rr = Convert.ToInt32(r);
            return ll < rr;
        }
        catch
        {
			Utils.Log("No update in this version. Local = " + l + " Svr = " + r);
        }

        return false;
    }

	public static string Unique(string url)
	{
		// Appends the current time's millisecond component, a value from 0 to 999, as the p query
		// parameter.
		return string.Format("{0}?p={1}", url, DateTime.Now.Millisecond);
	}

	/// <summary>
	/// Every platform other than iOS, the editor included, gets the Android URL.
	/// </summary>
	public static string GetURL(ModelItem mi)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return mi.IOSURL;
		}

		return mi.AndroidURL;
	}

	/// <summary>
	/// Each step must succeed before the next: the tracker is started, then the dataset is loaded
	/// from DataSetPath as an absolute path and activated. Any failure logs and returns before
	/// handlers are attached.
	/// </summary>
	public static void LoadDataset(Models m, GameObject ui, GameObject vp, GameObject radarpanel, GameObject radarobj)
    {
        TrackerManager tm = TrackerManager.Instance;
        ObjectTracker ot = tm.GetTracker<ObjectTracker>();
        if (ot == null)
        {
            Debug.Log("error, objecttracker is null");
            return;
        }

        ot.Start();

		DataSet ds = ot.CreateDataSet();
		if (!ds.Load(Utils.DataSetPath, VuforiaUnity.StorageType.STORAGE_ABSOLUTE)) 
        {
            Debug.Log("dataset load err");
            return;
		}
        
		Debug.Log("dataset loaded successful");
		if (!ot.ActivateDataSet(ds)) 
        {
            Debug.Log("failed to activate dataset");
            return;
		}

		StateManager sm = TrackerManager.Instance.GetStateManager();
		IEnumerable<TrackableBehaviour> tbs = sm.GetTrackableBehaviours();
		// Each image target's GameObject is renamed to its trackable name and given a new event
		// handler wired to the shared models, UI, video player and radar objects.
		foreach (TrackableBehaviour tb in tbs)
		{
			ImageTargetBehaviour itb = tb as ImageTargetBehaviour;
			if (itb != null)
			{
				Debug.Log("imagebehaviour name=" + itb.TrackableName);
				itb.gameObject.name = itb.TrackableName;

				ImageTargetTrackableEventHandler itteh 
					= itb.gameObject.AddComponent<ImageTargetTrackableEventHandler>();
				itteh.Mod = m;
				itteh.ui = ui;
				itteh.videoplay = vp;
				itteh.imagetarget = itb;
				itteh.m2DRadar = radarpanel;
				itteh.radarobj = radarobj;
			}
		}
	}

	public static void LoadModels(Models m, Transform par)
	{
		foreach (ModelItem mdl in m.List)
		{
			string file = Utils.GetPath(mdl.FileName);

			string asname = mdl.AssetName;

			// The asset name "case" is loaded under a different fixed name; all other names are
			// used as given.
			if (asname == "case")
			{
				asname = "rail_trunk01";
			}

			if (mdl.IsVideoType)
			{
				continue;
			}

			// Loads the bundle from the file named by FileName in persistentDataPath; the bundle
			// must contain a GameObject named asname.
			AssetBundle ab = AssetBundle.CreateFromFile(file);
			
			// load the asset and add the model to the scene
			GameObject go = GameObject.Instantiate(ab.LoadAsset<GameObject>(asname));
			// Unloading with false frees the bundle but keeps the loaded asset, so the instance
			// stays usable.
			ab.Unload(false);
			go.transform.SetParent(par);
			go.transform.position = Vector3.zero;
			go.transform.localScale = Vector3.one;

			// Each model starts hidden and is registered with ModMgr under its Name.
			Utils.D(go);

			Singleton<ModMgr>.Instance.AddMod(mdl.Name, go);
		}
	}

	public static string LoadXML(string path)
	{
		string text = "";
		using (StreamReader sr = new StreamReader(path))
		{
			text = sr.ReadToEnd();
		}
		
		return text;
	}

	/// <summary>
	/// Returns null when the root element has no children. A root not tagged app yields a config
	/// with default Settings and a Models whose List is null. Each models element clears the list,
	/// so when there are several, only the last one's items remain.
	/// </summary>
	public static AppCfg Parse(string xml)
	{
		AppCfg ret = new AppCfg();

		if (ret.Cfg == null)
		{
			ret.Cfg = new Settings();
		}

		if (ret.Mod == null)
		{
			ret.Mod = new Models();
		}

		Debug.Log("start to parse xml");

		SecurityParser sp = new SecurityParser();
		sp.LoadXml(xml);

		SecurityElement se = sp.ToXml();
		if (se == null || se.Children == null || se.Children.Count == 0)
		{
			return null;
		}

		if (se.Tag == "app")
		{
			// read app version
			ret.Version = Attr(se, "version");
			Debug.Log("current app version = " + ret.Version);

			foreach (SecurityElement se_2 in se.Children)
			{
				if (se_2.Tag == "settings")
				{
					// config data
					Utils.Log("read settings in art.xml, missing");

					// SecurityElement.Attribute returns null for a missing attribute, so any of
					// these fields may be null.
					ret.Cfg.Nijie_Url = Attr(se_2, "nijie_url");
					ret.Cfg.Customize_Url = Attr(se_2, "customize_url");
                    ret.Cfg.Debug = Attr(se_2, "debug");
                    ret.Cfg.UseBaseUrl = Attr(se_2, "usebaseurl");
                    ret.Cfg.BaseUrl = Attr(se_2, "baseurl");
				}
				else if (se_2.Tag == "models")
				{
					// version
					ret.Mod.Version = Attr(se_2, "version");

					if (ret.Mod.List == null)
					{
						ret.Mod.List = new List<ModelItem>();
					}

					ret.Mod.List.Clear();

					if (se_2.Children == null)
					{
						continue;
					}

					foreach (SecurityElement se_3 in se_2.Children)
					{
						string type = Attr(se_3, "type");
						string version = Attr(se_3, "version");
						string name = Attr(se_3, "name");
						string assetname = Attr(se_3, "assetname");
						string filename = Attr(se_3, "filename");
						string androidurl = Attr(se_3, "android_url");
						string iosurl = Attr(se_3, "ios_url");
						string scale = Attr(se_3, "scale");

						ModelItem mi = ModelItem.C(
							type, name, assetname, filename, androidurl, iosurl, 
							version, scale);
						Debug.Log("mi=" + mi.ToString());
						ret.Mod.List.Add(mi);
					}
				}
			}
		}

		Debug.Log("end of parse xml");
		return ret;
	}

	/// <summary>
	/// Linear search that returns the first match, whereas ToDict keeps the last entry for a
	/// repeated Name; mod.List must be non-null.
	/// </summary>
	public static ModelItem Find(this Models mod, string nm)
	{
		foreach(ModelItem mi in mod.List)
		{
			if (mi.Name == nm)
			{
				return mi;
			}
		}

		return null;
	}

	public static string AppVersion
	{
		get
		{
            return Application.version + ".20160606";
		}
	}

    /// <summary>
    /// Android only: calls the static Java method scanMedia with the path every half second until
    /// it returns true, then releases the Java class handle.
    /// </summary>
    public static IEnumerator Refresh(string path)
    {
        bool saved = false;
        AndroidJavaClass obj = new AndroidJavaClass("com.ryanwebb.androidscreenshot.MainActivity");
        while (!saved)
        {
            saved = obj.CallStatic<bool>("scanMedia", path);
            yield return new WaitForSeconds(0.5f);
        }
        obj.Dispose();
    }

	public static void OpenURL(string url)
	{
		if (url.StartsWith("http://") || url.StartsWith("https://"))
		{
			Application.OpenURL(url);
		}
		else 
		{
			Application.OpenURL("http://" + url);
		}
	}
}
