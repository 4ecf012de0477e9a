using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared sound effects (the SoundManager prefab, tag sound_manager). The clips are loaded once
/// from Resources/Sound by name.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public Dictionary<string, AudioClip> clip;

	private string[] clipNames = {
		"room_door_O",
		"room_door_C",
		"refrigerater1_O",
		"refrigerater1_C",
		"button64",
		"sprayer1",
		"sakura_voice"
	};

	void Awake()
	{
		clip = new Dictionary<string, AudioClip>();
		foreach (string clipName in clipNames)
		{
			clip[clipName] = (AudioClip)Resources.Load("Sound/" + clipName);
		}
	}

	public void playButton64(Vector3 pos)
	{
		play("button64", pos);
	}

	public void playSprayer1(Vector3 pos)
	{
		play("sprayer1", pos);
	}

	public void playSakuraVoice(Vector3 pos)
	{
		play("sakura_voice", pos);
	}

	private void play(string clipName, Vector3 pos)
	{
		// Like every other sound in the game, only while sound effects are on.
		if (UserData.instance.data.SEOn)
		{
			AudioSource.PlayClipAtPoint(clip[clipName], pos);
		}
	}
}
