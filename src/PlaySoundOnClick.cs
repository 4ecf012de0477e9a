using UnityEngine;

public class PlaySoundOnClick : MonoBehaviour
{
	private float playTime = 5.0f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// seconds is how long the sound may play before Update stops it.
	/// </summary>
	public void play(float seconds)
	{
		if(UserData.instance.data.SEOn)
		{
			audio.Play();
		}
		playTime = seconds;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the timer runs out, Stop is called every frame and playTime stays at 0.
		playTime -= Time.deltaTime;
		if(playTime < 0.0f)
		{
			audio.Stop();
			playTime = 0.0f;
		}
	}
}
