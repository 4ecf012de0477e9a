// Stand-in for the Android package-manager plug-in (AndroidVersionCheck): the installed app's version name comes from
// the APP_VERSION_NAME environment variable, "1.0.0" (the game's own version) when unset.
using System;

public class AndroidVersionCheck
{
	public string GetAppVersionName_Android()
	{
		return Environment.GetEnvironmentVariable("APP_VERSION_NAME") ?? "1.0.0";
	}
}
