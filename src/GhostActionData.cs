using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// How each ghost 1 to 35 acts in the room, from Resources/Master/GhostActionData.
/// </summary>
public class GhostActionData
{
	public int id;
	// 1: the ghost moves about
	public int moveFlg;
	// 1: the ghost comes toward the camera when in view
	public int inCameraComeFlg;

	private static Dictionary<int, GhostActionData> masters;

	public static void LoadMasters()
	{
		masters = new Dictionary<int, GhostActionData>();
		TextAsset asset = (TextAsset)Resources.Load("Master/GhostActionData");
		foreach (GhostActionData d in LitJson.JsonMapper.ToObject<GhostActionData[]>(asset.text))
		{
			masters[d.id] = d;
		}
	}

	public static GhostActionData MasterByID(int id)
	{
		return masters[id];
	}
}
