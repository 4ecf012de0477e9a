using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story's messages by id, from Resources/Master/MessageData.
/// </summary>
public class MessageData
{
	public int id;
	public string text;
	// Who speaks (2 is the exchange's shopkeeper)
	public int speeker;

	private static Dictionary<int, MessageData> masters;

	public static void LoadMasters()
	{
		masters = new Dictionary<int, MessageData>();
		TextAsset asset = (TextAsset)Resources.Load("Master/MessageData");
		foreach (MessageData d in LitJson.JsonMapper.ToObject<MessageData[]>(asset.text))
		{
			masters[d.id] = d;
		}
	}

	public static MessageData MasterByID(int id)
	{
		return masters[id];
	}
}
