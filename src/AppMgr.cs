/// <summary>
/// Holds the configuration in use and a second one, saved apart as the server's.
/// </summary>
public class AppMgr
{
	public AppCfg App;

	public AppCfg Server;
}
