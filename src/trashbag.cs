using UnityEngine;

public class trashbag : MonoBehaviour
{
	private float animTime;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void startAnim()
	{
		animation.Play();
		if(UserData.instance.data.SEOn)
		{
			audio.Play();
		}
		// The animation and sound are cut off after 1 second, even if the clip runs longer.
		animTime = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		animTime -= Time.deltaTime;
		if(animTime < 0.0f)
		{
			animation.Stop();
			animTime = 0.0f;
		}
	}
}
