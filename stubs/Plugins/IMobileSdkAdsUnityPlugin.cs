// Stand-in for the mobile ad network plug-in (IMobileSdkAdsUnityPlugin): no ads, it keeps what was asked and prints one line per request.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { AdType_Bottom }
	public enum AdAlignPosition { AdAlignPosition_Center }
	public enum AdValignPosition { AdValignPosition_Bottom }

	public static List<string> FullScreenSpots = new List<string>();
	public static List<string> InlineSpots = new List<string>();
	public static List<string> Started = new List<string>();
	public static List<string> Shown = new List<string>();
	public static Dictionary<int, bool> BannerVisible = new Dictionary<int, bool>();
	public static int LastBannerId;

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		FullScreenSpots.Add(spotId);
		Debug.Log("[ads] registerFullScreen " + spotId);
	}

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		InlineSpots.Add(spotId);
		Debug.Log("[ads] registerInline " + spotId);
	}

	public static void start(string spotId)
	{
		Started.Add(spotId);
		Debug.Log("[ads] start " + spotId);
	}

	public static void show(string spotId)
	{
		Shown.Add(spotId);
		Debug.Log("[ads] show full-screen " + spotId);
	}

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign)
	{
		LastBannerId++;
		BannerVisible[LastBannerId] = true;
		Debug.Log("[ads] show banner " + spotId + " id=" + LastBannerId);
		return LastBannerId;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		BannerVisible[adViewId] = visible;
		Debug.Log("[ads] banner " + adViewId + " visible=" + visible);
	}
}
