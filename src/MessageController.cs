using UnityEngine;

/// <summary>
/// Message area: shows one message at a time on MessageLabel, with talker01 showing who speaks,
/// and tells its readers through onReaded when a tap reads the message.
/// </summary>
public class MessageController : MonoBehaviour
{
	public delegate void OnReadedDelegate();
	public OnReadedDelegate onReaded;

	/// <summary>
	/// While true a tap reads the message and raises onReaded. While false the message stays up
	/// and the caller's own timer moves on.
	/// </summary>
	public bool cannottext = true;

	public void show(string text, int speeker)
	{
		// The area shows itself: the story hides it between its messages.
		this.gameObject.SetActive(true);
		GameObjectUtil.getGameObject(this.gameObject, "MessageLabel").GetComponent<UILabel>().text = text;
		// talker01 names the speaker by number: talker01 for Kasumi (speeker 1), talker02 for the
		// exchange (speeker 2).
		GameObjectUtil.getGameObject(this.gameObject, "talker01").GetComponent<UILabel>().text = "talker" + speeker.ToString("00");
	}

	void OnClick()
	{
		Debug.Log("MessageController OnClick cannottext:" + cannottext);
		if (cannottext && onReaded != null)
		{
			onReaded();
		}
	}
}
