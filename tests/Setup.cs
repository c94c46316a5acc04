using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The scripts keep static state: the tests run one at a time, on a fresh persistent folder set
// before Utils reads it in its static constructor.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Setup
{
	[ModuleInitializer]
	internal static void Init()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory("persistent").FullName;
	}
}
