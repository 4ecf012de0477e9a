using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One ghost slot of the room. The slot is free while ghostObj is null or destroyed.
/// </summary>
public class InRoomGhost
{
	public static List<InRoomGhost> inRoomGhostList;
	public GameObject ghostObj;
	public long nextInRoomTime;

	/// <summary>
	/// Brings the ghost into the room where GhostAppearData puts it and keeps it in ghostObj.
	/// </summary>
	public void loadGhost(GhostData ghostData, GhostActionData actionData, bool newGhost, bool surprise)
	{
		Debug.Log("loadGhost id:" + ghostData.id + " new:" + newGhost + " surprise:" + surprise);
		GhostAppearData appear = GhostAppearData.MasterByID(ghostData.id);
		GameObject ghostObject = new GameObject("ghost" + ghostData.id.ToString("00"));
		ghostObject.tag = "ghost";
		ghostObject.transform.position = new Vector3(appear.posX, appear.posY, appear.posZ);
		ghostObject.transform.rotation = Quaternion.Euler(0f, appear.rotY, 0f);
		// About the size of a person, so a tap on the ghost hits it.
		BoxCollider box = ghostObject.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 1.8f, 0.8f);

		Ghost ghost = ghostObject.AddComponent<Ghost>();
		ghost.ghostId = ghostData.id;
		ghost.life = ghostData.life;
		ghost.newGhost = newGhost;
		ghost.surpriseFlg = surprise;
		ghost.actionData = actionData;

		GameObject prefab = (GameObject)Resources.Load(ghostData.prefab);
		if (prefab != null)
		{
			GameObject art = (GameObject)Object.Instantiate(prefab);
			art.transform.parent = ghostObject.transform;
			art.transform.localPosition = Vector3.zero;
			art.transform.localRotation = Quaternion.identity;
		}
		this.ghostObj = ghostObject;
	}
}
