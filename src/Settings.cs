/// <summary>
/// Settings strings read from the &lt;settings&gt; element's attributes; a Debug value of "true"
/// lets logging through.
/// </summary>
public class Settings
{
	public string Nijie_Url;

	public string Customize_Url;

	public string Debug;

	public string UseBaseUrl;

	public string BaseUrl;
}
