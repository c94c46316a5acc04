/*
 * Tests configuration handling: the <app> XML parsed into AppCfg, the shared AppMgr's
 * configurations saved and loaded through CfgParser, version comparison and logging gated by
 * Debug. The AppMgr singleton and the saved files persist between tests, so each test sets the
 * fields it relies on before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class CfgTests
{
	/// <summary>
	/// One video item and one model item; the &amp;amp; inside nijie_url must come back as a plain
	/// &amp; after parsing.
	/// </summary>
	const string ArtXml = "<app version=\"3\">"
		+ "<settings nijie_url=\"http://n/?a=1&amp;b=2\" customize_url=\"c\" debug=\"true\" usebaseurl=\"1\" baseurl=\"b\"/>"
		+ "<models version=\"7\"><model type=\"video\" name=\"film\"/>"
		+ "<model type=\"model\" name=\"chair\" assetname=\"chair\" filename=\"chair.ab\" android_url=\"a\" ios_url=\"i\" version=\"2\" scale=\"1.5\"/>"
		+ "</models></app>";

	[Fact]
	public void ParseReadsArtXml()
	{
		string path = Utils.GetPath("art-test.xml");
		File.WriteAllText(path, ArtXml);
		AppCfg app = Utils.Parse(Utils.LoadXML(path));
		Assert.Equal("3", app.Version);
		Assert.Equal(new[] { "http://n/?a=1&b=2", "c", "true", "1", "b" },
			new[] { app.Cfg.Nijie_Url, app.Cfg.Customize_Url, app.Cfg.Debug, app.Cfg.UseBaseUrl, app.Cfg.BaseUrl });
		Assert.Equal("7", app.Mod.Version);
		Assert.Equal(2, app.Mod.List.Count);
		Assert.Equal("Type=model, Name=chair, AssetName=chair, FileName=chair.ab, AndroidURL=a, IOSURL=i, Version=2, Scale=1.5",
			app.Mod.List[1].ToString());
		// An <app> element with no settings or models parses to null.
		Assert.Null(Utils.Parse("<app version=\"3\"/>"));
	}

	[Fact]
	public void CfgParserKeepsTheConfig()
	{
		AppMgr mgr = Singleton<AppMgr>.Instance;
		mgr.App = Utils.Parse(ArtXml);
		CfgParser.Save();
		// App is cleared first, so the assertions prove that Load restored it.
		mgr.App = null;
		CfgParser.Load();
		Assert.Equal("3", mgr.App.Version);
		Assert.Equal("http://n/?a=1&b=2", mgr.App.Cfg.Nijie_Url);
		Assert.Equal("chair", mgr.App.Mod.List[1].Name);

		mgr.Server = mgr.App;
		CfgParser.SaveServer();
		mgr.Server = null;
		CfgParser.LoadServer();
		Assert.Equal("3", mgr.Server.Version);
		// Saving a null Server and loading it back must give null, not the copy saved before.
		mgr.Server = null;
		CfgParser.SaveServer();
		CfgParser.LoadServer();
		Assert.Null(mgr.Server);

		string models = mgr.App.Mod.ToString();
		CfgParser.SaveModels(mgr.App.Mod);
		Assert.Equal(models, CfgParser.LoadModels().ToString());
		// Loading after SaveModels still finds the settings, so saving models leaves the rest of
		// the saved config alone.
		CfgParser.Load();
		Assert.Equal("http://n/?a=1&b=2", mgr.App.Cfg.Nijie_Url);
		// The test expects an empty list not to replace the saved models.
		CfgParser.SaveModels(new Models { List = new List<ModelItem>() });
		Assert.Equal(models, CfgParser.LoadModels().ToString());
	}

	[Fact]
	public void HasUpdateComparesWholeVersions()
	{
		AppVer ver = JsonMapper.ToObject<AppVer>("{\"LatestVer\":\"12\",\"AndroidURL\":\"a\",\"IOSURL\":\"i\"}");
		// "11" against "12" is an update; an equal version is not, and a non-numeric latest such
		// as "1.2b" is not either.
		Assert.True(Utils.HasUpdate("11", ver.LatestVer));
		Assert.False(Utils.HasUpdate("12", ver.LatestVer));
		Assert.False(Utils.HasUpdate("11", "1.2b"));
	}

	[Fact]
	public void LogsOnlyInDebug()
	{
		AppMgr mgr = Singleton<AppMgr>.Instance;
		// Console output is captured because the log lines land there; the finally block restores
		// it for later tests.
		TextWriter stdout = Console.Out, stderr = Console.Error;
		StringWriter log = new StringWriter(), err = new StringWriter();
		Console.SetOut(log);
		Console.SetError(err);
		try
		{
			// With no App, nothing may be written.
			mgr.App = null;
			Utils.Log("no app");
			mgr.App = new AppCfg { Cfg = new Settings { Debug = "false" } };
			Utils.Log("off");
			Utils.Err("off");
			mgr.App.Cfg.Debug = "true";
			Utils.Log("log");
			Utils.Err("err");
		}
		finally
		{
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}

		// Only the calls made while Debug is "true" reach the writers.
		Assert.Equal("log" + Environment.NewLine, log.ToString());
		Assert.Equal("err" + Environment.NewLine, err.ToString());
	}
}
