// Stand-in for the share-sheet plug-in (SocialConnector): the phone's share sheet is a device, so it prints what would be shared.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text)
	{
		Debug.Log("[share] text=" + text);
	}

	public static void Share(string text, string url, string imagePath)
	{
		Debug.Log("[share] text=" + text + " url=" + url + " image=" + imagePath + " (" + (File.Exists(imagePath) ? "exists" : "missing") + ")");
	}
}
