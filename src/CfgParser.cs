/*
 * Persists configuration as JSON text through ES2, using the LitJson mapper. The model list is
 * stored under Utils.ModelsPath, the shared app config (AppMgr.App) under Utils.CfgPath, and its
 * server copy (AppMgr.Server) under Utils.ServerPath. Each Load reads the text, checks that it is
 * not empty, then deserializes; each Save checks its input, serializes, then writes.
 */
using System.Collections.Generic;
using Mono.Xml;
using UnityEngine;
using System.Security;
using LitJson;

public class CfgParser
{
	public static Models LoadModels()
	{
		// Returns null when nothing is stored or the stored text is empty, so callers must handle
		// a missing model list.
		string json = ES2.Load<string>(Utils.ModelsPath);
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}

		return JsonMapper.ToObject<Models>(json);
	}

	public static void SaveModels(Models mod)
	{
		// An empty or missing list is never written, so a list saved earlier stays in place.
		if (mod == null || mod.List == null || mod.List.Count == 0)
		{
			return;
		}

		string json = JsonMapper.ToJson(mod);
		if (string.IsNullOrEmpty(json))
		{
			return;
		}
		
		ES2.Save<string>(json, Utils.ModelsPath);
	}
    
    public static void Load()
    {
        string json = ES2.Load<string>(Utils.CfgPath);
        if (string.IsNullOrEmpty(json))
        {
            Utils.Err("json is empty, exit");
            return;
        }
        
        // The shared App is replaced only when text was found; on empty text the current App is
        // left as it was.
        Singleton<AppMgr>.Instance.App = JsonMapper.ToObject<AppCfg>(json);
    }
    
    public static void Save()
    {
        AppCfg app = Singleton<AppMgr>.Instance.App;
        if (app == null || app.Mod == null || app.Mod.List == null || app.Mod.List.Count == 0)
        {
            Utils.Log("Empty app instance, exit");
            return;
        }

        string json = JsonMapper.ToJson(app);
        if (string.IsNullOrEmpty(json))
        {
            return;
        }

        ES2.Save<string>(json, Utils.CfgPath);
    }

	public static void LoadServer()
	{
		if (!ES2.Exists(Utils.ServerPath))
		{
			Utils.Log("svr cfg file not exit, exit");
			Singleton<AppMgr>.Instance.Server = null;
			return;
		}

		string json = ES2.Load<string>(Utils.ServerPath);
		if (string.IsNullOrEmpty(json))
		{
			Utils.Err("Server JSON is empty, exit");
			Singleton<AppMgr>.Instance.Server = null;
			return;
		}

		Singleton<AppMgr>.Instance.Server = JsonMapper.ToObject<AppCfg>(json);
	}

	public static void SaveServer()
	{
		AppCfg app = Singleton<AppMgr>.Instance.Server;
        // A null Server means there is no server config, so any stored copy is deleted and a later
        // LoadServer sets Server to null again.
        if (app == null)
        {
			Utils.Log("Empty app instance, exit");
			if (ES2.Exists(Utils.ServerPath))
			{
				ES2.Delete(Utils.ServerPath);
			}

            return;
        }
        
        string json = JsonMapper.ToJson(app);

        if (string.IsNullOrEmpty(json))
        {
            return;
        }
        
		ES2.Save<string>(json, Utils.ServerPath);
	}
}
