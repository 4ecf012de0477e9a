/*
 * Shows the next photoFrame object on each change call, and returns to the first after 10 idle
 * seconds.
 */
using UnityEngine;

public class PhotoFrame : MonoBehaviour
{
	private float repairTime;
	public GameObject[] photoFrame;
	private int count;

	public void change()
	{
		if(count >= 0 && UserData.instance.data.SEOn)
		{
			audio.Play();
		}
		count++;
		repairTime = 0.0f;
		if(count >= photoFrame.Length)
		{
			return;
		}

		for (int i = 0; i < photoFrame.Length; i++)
		{
			if (i == count)	
			{	
				photoFrame[i].SetActive( true);
			}
			else
			{			
				photoFrame[i].SetActive( false);
			}
		}

	}
	// Use this for initialization
	void Start ()
	{
		count = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		repairTime += Time.deltaTime;
		if(repairTime>10.0f && count > 0)
		{
			// Starting from -1, change skips the sound and moves count to 0, which shows frame 0.
			count = -1;
			change ();
		}
	}
}
