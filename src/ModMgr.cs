/*
 * Keeps loaded model objects by name; adding a name that is already present replaces its object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModMgr
{
	public Dictionary<string, GameObject> Mods = new Dictionary<string, GameObject>();

	public void AddMod(string name, GameObject go)
	{
		Mods[name] = go;
	}
}
