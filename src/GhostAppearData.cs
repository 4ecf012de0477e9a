/*
 * Loads each ghost's room position and facing from a JSON master into a static map keyed by id.
 * LoadMasters must run before MasterByID, a later entry with the same id replaces an earlier one,
 * and an unknown id throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Where each ghost 1 to 35 appears in the room, from Resources/Master/GhostAppearData.
/// </summary>
public class GhostAppearData
{
	public int id;
	public float posX;
	public float posY;
	public float posZ;
	public float rotY;

	private static Dictionary<int, GhostAppearData> masters;

	public static void LoadMasters()
	{
		masters = new Dictionary<int, GhostAppearData>();
		TextAsset asset = (TextAsset)Resources.Load("Master/GhostAppearData");
		foreach (GhostAppearData d in LitJson.JsonMapper.ToObject<GhostAppearData[]>(asset.text))
		{
			masters[d.id] = d;
		}
	}

	public static GhostAppearData MasterByID(int id)
	{
		return masters[id];
	}
}
