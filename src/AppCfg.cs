/// <summary>
/// One parsed configuration: a version string, its Settings and its Models, filled from the
/// &lt;app&gt; XML.
/// </summary>
public class AppCfg
{
	public string Version;

	public Settings Cfg;

	public Models Mod;
}
