/// <summary>
/// Build settings: BUILD_TYPE ("release", "debug") comes from the configuration's app.build_type.
/// </summary>
public class Settings
{
	public static string BUILD_TYPE
	{
		get { return App.Configuration.appConfig.buildType; }
	}
}
