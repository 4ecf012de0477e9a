/*
 * A floating UI target that fades in and bobs. When it is pressed, or another "fire" object is
 * dragged over it, it flies to PointLabel while scaling and fading, then reports itself through
 * fireOnPress. status drives Update: the idle branch fades in and bobs, 1 runs the fly-away
 * tweens, and 2 hides the widget after 30 frames. Releasing a press also raises needClean.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class Fire : MonoBehaviour
{
	public delegate void OnPressDelegate(Fire sender);
	public delegate void OnHoverDelegate();
	public delegate void needCleanDelegate();


	public float fireX;
	public float fireY;
	public float boxX;
	public float boxY;
	public bool scoreCounted;
	public int srcGhostId = -1;

	public event OnPressDelegate fireOnPress;
	public event OnHoverDelegate fireOnHover;
	public event needCleanDelegate needClean;

	private float speed = 0.1f;
	private int count;
	private int frameCount;
	private int status;					// 0:ぷかぷか 1:スクロール中 2:消失中 3:チャットだけ
	private bool statusChange;
	private float nowSpeedX;
	private float nowSpeedY;
	private float wait;

	private float destX;
	private float destY;
	private float waitTime;
	private bool yurayura;

	private bool touchFlg;

	private CharacterController con;

	private float alpha;

	// Use this for initialization
	void Start ()
	{
		// Random start delay of 0 to 0.8 seconds, which is also used to scale the bobbing speed.
		wait = Random.value *0.8f;
		iTween.MoveTo(gameObject, iTween.Hash("x", fireX , "y",fireY, "islocal", true));
		con = GameObject.Find ("Player").GetComponent<CharacterController>();
				
	}

	void OnPress(bool isDown)
	{
		status = 1;
		statusChange = true;


		if(!isDown)
		{
			Debug.Log ("************** NEED CLEAN!!!!!!!!!!");
			needClean();
		}

	}
	
	void OnHover()
	{
		
		Debug.Log ("bbbbbbbbbbbbbbbbbbbbbb");
		if(fireOnHover != null)
		{
			fireOnHover();
		}
	}
	
	void OnDragOver(GameObject draggedObject)
	{

		Debug.Log (draggedObject.tag + ":cccccccccccccccccc");

		if(fireOnPress != null && draggedObject.tag == "fire")
		{
			status = 1;
			statusChange = true;
		}
		
	}


	// Update is called once per frame
	void Update ()
	{
		if (status == 1)
		{
			// statusChange makes the sound play only on the first status-1 frame. The tweens below
			// are enabled again each frame while status stays 1.
			if(statusChange)
			{
				statusChange = false;

				Debug.Log(con.transform.position.x);
				Main.sm.playButton64(con.transform.position);
			}

			TweenScale scale = gameObject.GetComponent<TweenScale>();
			scale.enabled = true;

			TweenPosition tp = gameObject.GetComponent<TweenPosition>();

			tp.from.x = gameObject.transform.localPosition.x;
			tp.from.y = gameObject.transform.localPosition.y;
			tp.to.x = GameObject.Find("PointLabel").transform.localPosition.x;
			tp.to.y = GameObject.Find("PointLabel").transform.localPosition.y;
			tp.enabled = true;

			TweenAlpha ta = gameObject.GetComponent<TweenAlpha>();
			ta.enabled = true;

		}else if(status == 2)
		{
			// frameCount is reset to 0 when status becomes 2, so the widget goes transparent on
			// the 31st frame after that.
			if (frameCount > 30)
			{
				UIWidget widget = gameObject.GetComponent<UIWidget>();
				widget.alpha = 0;
			}
		}else
		{
			if(waitTime < wait)
			{
				waitTime += Time.deltaTime;
				return;
			}
			
			// Adding 0.05 per frame reaches 0.7 after 14 frames, and only then is the collider
			// enabled.
			if(alpha<0.7f)
			{
				alpha += 0.05f;
				UIWidget widget = gameObject.GetComponent<UIWidget>();
				widget.alpha = alpha;
			}else
			{
				Collider col = gameObject.GetComponent<BoxCollider>();
				col.enabled = true;
			}
			
			if(yurayura == true)
			{
				transform.Translate(Vector2.up * Time.deltaTime * (speed * wait));
			}
			
			// nowSpeedY keeps its default 0, so bobbing starts on the first frame after the wait.
			if(nowSpeedY<0.1f)
			{
				yurayura = true;
			}
			
			
			// count is used as radians and rises every other frame, so speed moves irregularly
			// between -0.2 and 0.2.
			speed =	Mathf.Sin(count)/5;
			
			if(frameCount%2 == 0)
			{
				count++;
			}
		}
		frameCount ++;
	}
	
	public void positionTweenEnded()
	{
		// Only the first end while status is 1 raises the event. Setting status to 2 blocks repeat
		// events.
		if(status == 1)
		{
			status = 2;
			frameCount = 0;
			
			// 発火完了～
			Debug.Log ("***************************************");
			fireOnPress(this);
		}

		
	}
	
	
}
