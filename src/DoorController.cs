/*
 * Swings a door or lid 90 degrees open and back again, loopNum times, after an optional delay,
 * playing open and close clips from Main.sm. openAndClose starts the cycle, and doorState acts as
 * a lock so a call made while a cycle runs is ignored. The collider stays off for the whole swing.
 */
using UnityEngine;
using System.Collections;

public class DoorController : MonoBehaviour
{
	public float openSpeed;
	/// <summary>
	/// Degrees turned so far. It climbs to 90 or more while opening and falls to 0 or less while
	/// closing.
	/// </summary>
	private float degree;
	public float closeTime = 7.0f;
	public bool doorState;
	public int leftVal;			//回転方向 1 or -1
	public int pivotPoint;		//回転軸 0:y軸 1:z軸
	public int doortype;
	public float startDeley;
	public float loopNum = 1;

	// Use this for initialization
	void Start ()
	{
		degree = 0.0f;
	}
	
	public void openAndClose ()
	{
		if(doorState == false)
		{
			doorState = true;
			StartCoroutine(doorProcess());
		}
	}
	IEnumerator doorProcess()
	{
		yield return new WaitForSeconds(startDeley);

		for(int i = 0;i < loopNum; i++)
		{
			doorState = true;
			this.collider.enabled = false;
			if(doortype == 0)
			{
				this.audio.clip = Main.sm.clip["room_door_O"];
				this.audio.Play();
			}else
			{
				this.audio.clip = Main.sm.clip["refrigerater1_O"];
				this.audio.Play();
			}
	
			while(degree < 90.0f)
			{
				// Each frame adds openSpeed * deltaTime degrees, so an openSpeed of 45 opens the
				// door in about 2 seconds. The last step can pass 90 slightly.
				degree += openSpeed*Time.deltaTime;
				if(pivotPoint == 0)
				{
					transform.Rotate(0, leftVal*openSpeed*Time.deltaTime, 0);	
				}else
				{
					transform.Rotate(0, 0, leftVal*openSpeed*Time.deltaTime);	
				}
				yield return null;
			}
	
			yield return new WaitForSeconds(closeTime);
			// Flipping the sign lets the same kind of loop turn the door back. It is flipped again
			// after closing, so the next loop opens the same way.
			leftVal *= -1;
			
	
			while(degree > 0.0f)
			{
				degree -= openSpeed*Time.deltaTime;
				if(pivotPoint == 0)
				{
					transform.Rotate(0, leftVal*openSpeed*Time.deltaTime, 0);
				}else
				{
					transform.Rotate(0, 0, leftVal*openSpeed*Time.deltaTime);	
				}
				yield return null;
			}
			
			leftVal *= -1;
			doorState = false;
			this.collider.enabled = true;
			if(doortype == 0)
			{
				this.audio.clip = Main.sm.clip["room_door_C"];
				this.audio.Play();
			}else
			{
				this.audio.clip = Main.sm.clip["refrigerater1_C"];
				this.audio.Play();
			}
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
