// Stand-in for the conversion-tracking plug-in's Android side (ZucksMeasurePluginAndroid): keeps and prints each conversion.
using System.Collections.Generic;
using UnityEngine;

public static class ZucksMeasurePluginAndroid
{
	public static List<string[]> Conversions = new List<string[]>();

	public static void setConversionWithcode(string code, string secretkey)
	{
		Conversions.Add(new string[] { code, secretkey });
		Debug.Log("[conversion] code=" + code + " secretkey=" + secretkey);
	}
}
