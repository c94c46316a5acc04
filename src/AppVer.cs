/*
 * Holds a latest version string plus Android and iOS URL strings.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class AppVer
{
	public string LatestVer;
	public string AndroidURL;
	public string IOSURL;
}
