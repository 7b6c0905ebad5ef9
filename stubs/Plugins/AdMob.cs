// Stand-in for the ad plug-in's Android banner API, written for this project's scripts.
public enum AdMobAndroidAd { smartBanner }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static string publisherId { get; private set; }
	public static bool bannerShowing { get; private set; }

	public static void init(string id)
	{
		publisherId = id;
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannerShowing = true;
	}

	public static void destroyBanner()
	{
		bannerShowing = false;
	}
}
