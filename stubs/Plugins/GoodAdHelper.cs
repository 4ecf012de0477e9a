// Stand-in for the house-ad plug-in (GoodAdHelper): no ad network, it counts and prints each request.
using UnityEngine;

public static class GoodAdHelper
{
	public static int Shown;

	public static void LoadShowGoodAd()
	{
		Shown++;
		Debug.Log("[ads] LoadShowGoodAd #" + Shown);
	}
}
