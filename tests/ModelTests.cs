/*
 * Tests the model list's diffs, lookups and names, the loading of a Vuforia data set into
 * image-target handlers, and the building of model objects from asset bundles. The state manager's
 * list and the ModMgr singleton persist across tests, so each test counts from what is already
 * there or checks only its own keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class ModelTests
{
	/// <summary>
	/// Each item uses its name as the asset name and name + ".ab" as its file.
	/// </summary>
	static Models M(params string[] names)
	{
		return new Models { List = names.Select(n => ModelItem.C("model", n, n, n + ".ab", "", "", "1", "1")).ToList() };
	}

	[Fact]
	public void ModelListsDiffAndFind()
	{
		Models a = M("x", "y");
		Models b = M("y", "z", "z");
		// With a as x,y and b as y,z,z, one item is added, and it is the second z (index 2).
		List<ModelItem> added = a.GetAddDiff(b);
		Assert.Same(b.List[2], Assert.Single(added));
		Assert.Equal("x", Assert.Single(a.GetRemoveDiff(b)).Name);
		// Against a Models with no list, GetAddDiff returns null.
		Assert.Null(a.GetAddDiff(new Models()));
		Assert.Equal(new List<string> { "x", "y" }, a.ToList());
		Assert.Same(a.List[1], a.Find("y"));
		Assert.Null(a.Find("q"));
		Assert.Equal("warning! Model list is empty! Check it!", new Models().ToString());
		Assert.True(ModelItem.C("video", "v", "", "", "", "", "", "").IsVideoType);
		Assert.False(a.List[0].IsVideoType);
	}

	[Fact]
	public void LoadDatasetHandsEachImageTargetItsHandler()
	{
		Models m = M("x");
		GameObject ui = new GameObject("ui"), vp = new GameObject("vp"), radar = new GameObject("radar"), radarobj = new GameObject("radarobj");
		StateManager sm = TrackerManager.Instance.GetStateManager();
		// The shared list may already hold behaviours from earlier tests, so only the new ones are
		// counted.
		int before = sm.GetTrackableBehaviours().Count();
		File.Delete(Utils.DataSetPath);
		// With no data-set file, nothing is added.
		Utils.LoadDataset(m, ui, vp, radar, radarobj);
		Assert.Equal(before, sm.GetTrackableBehaviours().Count());

		File.WriteAllText(Utils.DataSetPath, "<QCARConfig><Tracking><ImageTarget name=\"cover\" size=\"1 1\"/><ImageTarget name=\"page2\"/></Tracking></QCARConfig>");
		Utils.LoadDataset(m, ui, vp, radar, radarobj);
		List<TrackableBehaviour> tbs = sm.GetTrackableBehaviours().Skip(before).ToList();
		// The test expects each target's object to be renamed from "ImageTarget" to its target
		// name.
		Assert.Equal(new[] { "cover", "page2" }, tbs.Select(tb => tb.gameObject.name));
		foreach (TrackableBehaviour tb in tbs)
		{
			ImageTargetTrackableEventHandler h = tb.gameObject.GetComponent<ImageTargetTrackableEventHandler>();
			Assert.Same(m, h.Mod);
			Assert.Same(ui, h.ui);
			Assert.Same(vp, h.videoplay);
			Assert.Same(radar, h.m2DRadar);
			Assert.Same(radarobj, h.radarobj);
			Assert.Same(tb, h.imagetarget);
		}
	}

	[Fact]
	public void LoadModelsMakesEachModelFromItsBundle()
	{
		File.WriteAllLines(Utils.GetPath("chair.ab"), new[] { "chair", "rail_trunk01" });
		Models m = new Models { List = new List<ModelItem> {
			ModelItem.C("model", "Chair", "chair", "chair.ab", "", "", "1", "1"),
			ModelItem.C("model", "Case", "case", "chair.ab", "", "", "1", "1"),
			ModelItem.C("video", "Film", "film", "missing.ab", "", "", "1", "1") } };
		GameObject par = new GameObject("models");
		Utils.LoadModels(m, par.transform);
		Dictionary<string, GameObject> mods = Singleton<ModMgr>.Instance.Mods;
		Assert.Equal("chair", mods["Chair"].name);
		Assert.Same(par.transform, mods["Chair"].transform.parent);
		Assert.False(mods["Chair"].activeSelf);
		// Asset "case" is not in the bundle, yet the test expects Case to come out as
		// rail_trunk01; the video item Film gets no entry.
		Assert.Equal("rail_trunk01", mods["Case"].name);
		Assert.False(mods.ContainsKey("Film"));
	}
}
