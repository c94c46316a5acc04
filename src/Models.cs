/*
 * Holds the model entries read from configuration, plus helpers that index them by Name and
 * compare two lists. ToDict underlies both diff methods, which together tell which entries a newer
 * list adds and which it drops. ModelItem carries one entry's type, names, per-platform download
 * URLs, version and scale as strings. The subclasses add contact details and nested items.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class Models
{
    public List<ModelItem> List;

    public string Version;

    public override string ToString()
    {
        if (List == null || List.Count == 0)
        {
            return "warning! Model list is empty! Check it!";
        }

        StringBuilder sb = new StringBuilder();
        foreach (ModelItem mi in List)
        {
            sb.AppendLine(mi.ToString());
        }

        return sb.ToString();
    }

	public Dictionary<string, ModelItem> ToDict()
	{
		Dictionary<string, ModelItem> ret = new Dictionary<string, ModelItem>();
		if (List != null && List.Count > 0)
		{
			foreach(ModelItem mi in List)
			{
				// A repeated Name keeps the last entry, so the dictionary may hold fewer items
				// than List; ToList keeps every name, duplicates included.
				if (ret.ContainsKey(mi.Name))
				{
					ret[mi.Name] = mi;
				}
				else 
				{
					ret.Add(mi.Name, mi);
				}
			}
		}

		return ret;
	}

	public List<string> ToList()
	{
		List<string> ret = new List<string>();
		if (List != null && List.Count > 0)
		{
			foreach (ModelItem mi in List)
			{
				ret.Add(mi.Name);
			}
		}
		
		return ret;
	}

	/// <summary>
	/// Returns the entries of other whose Name is absent here: with names a,b here and b,c in
	/// other, the result is [c]. Returns null when other or its list is null; an empty list here
	/// makes every entry of other new.
	/// </summary>
	public List<ModelItem> GetAddDiff(Models other)
	{
		if (other == null || other.List == null)
		{
			return null;
		}

		List<ModelItem> ret = new List<ModelItem>();

		Dictionary<string, ModelItem> keys = this.ToDict();
		Dictionary<string, ModelItem> okeys = other.ToDict();

		foreach(KeyValuePair<string, ModelItem> oo in okeys)
		{
			if (!keys.ContainsKey(oo.Key))
			{
				ret.Add(oo.Value);
			}
		}

		return ret;
	}

	/// <summary>
	/// The mirror of GetAddDiff, returning entries here whose Name other lacks: with a,b here and
	/// b,c in other, the result is [a].
	/// </summary>
	public List<ModelItem> GetRemoveDiff(Models other)
	{
		if (other == null || other.List == null)
		{
			return null;
		}

		List<ModelItem> ret = new List<ModelItem>();
		
		Dictionary<string, ModelItem> keys = this.ToDict();
		Dictionary<string, ModelItem> okeys = other.ToDict();

		foreach (KeyValuePair<string, ModelItem> ok in keys)
		{
			if (!okeys.ContainsKey(ok.Key))
			{
				ret.Add(ok.Value);
			}
		}
		
		return ret;
	}
}

[System.Serializable]
public class ModelItem
{
	/// <summary>
	/// Factory used by the XML parser; its parameter order differs from the field order, with
	/// version placed after the URLs.
	/// </summary>
	public static ModelItem C(string type, string name, string assetname, string filename, 
		string androidurl, string iosurl, string version, string scale)
	{
		return new ModelItem()
		{
			Type = type,
			Name = name,
			AssetName = assetname,
			FileName = filename,
			AndroidURL = androidurl,
			IOSURL = iosurl,
			Version = version,
			Scale = scale,
		};
	}

	public bool IsVideoType
	{
		get
		{
			// Plain string equality, so "Video" does not count; Utils.LoadModels skips items whose
			// type is exactly video.
			return this.Type == "video";
		}
	}

	public bool IsCardType
	{
		get
		{
			return this.Type == "card";
		}
	}

	public string Type;
	
	public string Version;

	public string Name;
	
	public string AssetName;
	
	public string FileName;
	
	public string AndroidURL;
	
	public string IOSURL;

	public string Scale;

	public override string ToString() 
	{
		return string.Format("Type={0}, Name={1}, AssetName={2}, FileName={3}, AndroidURL={4}, IOSURL={5}, Version={6}, Scale={7}", 
			Type, Name, AssetName, FileName, AndroidURL, IOSURL, Version, Scale);
	}
}

[System.Serializable]
public class SubModelItem
{
}

[System.Serializable]
public class BizSubModelItem : SubModelItem
{
	public string Name;

	public string Mobile;

	public string Phone;

	public string Address;
	
	public string WeChat;
	
	public string QQ;

	public string Url;

	public UnityEngine.Sprite BizImage;
	
	public UnityEngine.Sprite WeChatBarCode;
	
	public UnityEngine.Sprite QQBarCode;

	public UnityEngine.Sprite UrlCode;
}

[System.Serializable]
public class HybridModelItem : ModelItem
{
	public string SubType;

	public string VideoName;

	public string ModelName;

	public List<BizSubModelItem> Items;
}
