using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Master data of the ghosts 1 to 35, from Resources/Master/GhostData.
/// </summary>
public class GhostData
{
	public int id;
	public string name;
	public string desc;
	// Fires given on exorcism: heart / 10.
	public int heart;
	// The ghost can arrive once sorted <= level + 1.
	public int sorted;
	// Texture name under Window/newGhostWin/
	public string dictPrefab;
	// Resources path of the ghost's art
	public string prefab;
	// Taps needed to exorcise
	public int life;

	private static Dictionary<int, GhostData> masters;

	public static void LoadMasters()
	{
		masters = new Dictionary<int, GhostData>();
		TextAsset asset = (TextAsset)Resources.Load("Master/GhostData");
		foreach (GhostData d in LitJson.JsonMapper.ToObject<GhostData[]>(asset.text))
		{
			masters[d.id] = d;
		}
	}

	public static GhostData MasterByID(int id)
	{
		return masters[id];
	}
}
