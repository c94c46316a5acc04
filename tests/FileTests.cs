/*
 * Tests the file helpers: zip extraction kept inside its target folder, downloads written to the
 * config path, paths and URLs chosen by platform, and the media refresh coroutine. No engine
 * drives coroutines here, so Run steps one until MoveNext returns false.
 */
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using Xunit;

public class FileTests
{
	/// <summary>
	/// Yielded values such as WaitForSeconds are ignored and no time passes between steps.
	/// </summary>
	static void Run(IEnumerator coroutine)
	{
		while (coroutine.MoveNext())
		{
		}
	}

	[Fact]
	public void ZipHelperExtractsInsideTheTarget()
	{
		string zip = Utils.GetPath("t.zip");
		using (ZipArchive za = ZipFile.Open(zip, ZipArchiveMode.Create))
		{
			// The "../evil.txt" entry checks that extraction never writes above the target folder.
			foreach (string name in new[] { "sub/a.txt", "../evil.txt" })
			{
				using (StreamWriter w = new StreamWriter(za.CreateEntry(name).Open()))
				{
					w.Write(name);
				}
			}
		}

		ZipHelper.ExtractZipFile(zip, Utils.GetPath("unzipped"));
		Assert.Equal("sub/a.txt", File.ReadAllText(Utils.GetPath("unzipped/sub/a.txt")));
		ZipHelper.ExtractZipFileSharp(File.ReadAllBytes(zip), Utils.GetPath("unzipped2"));
		Assert.Equal("sub/a.txt", File.ReadAllText(Utils.GetPath("unzipped2/sub/a.txt")));
		Assert.False(File.Exists(Utils.GetPath("evil.txt")));
		// A missing archive throws instead of returning quietly.
		Assert.Throws<FileNotFoundException>(() => ZipHelper.ExtractZipFile(Utils.GetPath("none.zip"), Utils.GetPath("unzipped")));
		byte[] bytes;
		// The byte overload joins every entry's content in archive order: "sub/a.txt" and then
		// "../evil.txt".
		ZipHelper.ExtractZipFileSharp(File.ReadAllBytes(zip), out bytes);
		Assert.Equal("sub/a.txt../evil.txt", Encoding.ASCII.GetString(bytes));
	}

	[Fact]
	public void DownloadTextAndWrite()
	{
		File.WriteAllText(Utils.GetPath("remote.xml"), "<app/>");
		// The file is deleted first, so only a successful download can create it.
		File.Delete(Utils.CfgIOPath);
		// A failed fetch leaves WWW with an error and must write nothing.
		Run(Utils.DownloadText(Utils.GetWWWPath("missing.xml")));
		Assert.False(File.Exists(Utils.CfgIOPath));
		Run(Utils.DownloadText(Utils.GetWWWPath("remote.xml")));
		Assert.Equal("<app/>", File.ReadAllText(Utils.CfgIOPath));

		string path = Utils.GetPath("new/dir/b.bin");
		Assert.True(Utils.Write(new byte[] { 1, 2, 3 }, path));
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
		// The new path puts a folder under an existing file, so Write must return false rather
		// than throw.
		Assert.False(Utils.Write(new byte[] { 1 }, path + "/c.bin"));
	}

	[Fact]
	public void LinksAndPathsFollowThePlatform()
	{
		Utils.OpenURL("www.example.com");
		Assert.Equal("http://www.example.com", Application.openedURL);
		Utils.OpenURL("https://example.com/a");
		Assert.Equal("https://example.com/a", Application.openedURL);

		ModelItem mi = ModelItem.C("model", "n", "a", "f", "android", "ios", "1", "1");
		Application.streamingAssetsPath = Utils.GetPath("StreamingAssets");
		Utils.WriteText("builtin", Application.streamingAssetsPath + "/x.txt");
		using (WWW w = new WWW(Utils.P("x.txt")))
		{
			Assert.Equal("builtin", w.text);
		}

		Assert.Equal("android", Utils.GetURL(mi));
		// Platform is a shared static, so the test sets it back to LinuxPlayer at the end.
		Application.platform = RuntimePlatform.Android;
		Assert.Equal("jar:file://" + Application.dataPath + "!/assets/x.txt", Utils.P("x.txt"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Equal("ios", Utils.GetURL(mi));
		Assert.Equal("file:///" + Application.dataPath + "/Raw/x.txt", Utils.P("x.txt"));
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void RefreshEndsOnceTheScanFindsTheFile()
	{
		string shot = Utils.GetPath("shot.png");
		IEnumerator refresh = Utils.Refresh(shot);
		// Both steps yield while the file is absent; once it exists, one more step yields and the
		// next ends the coroutine.
		Assert.True(refresh.MoveNext());
		Assert.True(refresh.MoveNext());
		File.WriteAllText(shot, "");
		Assert.True(refresh.MoveNext());
		Assert.False(refresh.MoveNext());
	}
}
