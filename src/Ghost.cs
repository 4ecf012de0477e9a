using UnityEngine;

/// <summary>
/// A ghost in the room (tag ghost, with a collider for UIMain.OnClick's raycast). It wanders or
/// comes toward the player as its action data says, a surprise ghost strikes the player once,
/// and it leaves the room by itself once its life is gone.
/// </summary>
public class Ghost : MonoBehaviour
{
	/// <summary>
	/// Ghost ids by name, as in the ghost master.
	/// </summary>
	public enum GHOST_ID
	{
		YURI = 1,
		AKA_TSUKI = 2,
		KANATSUKI = 3,
		TOI = 5,
		FUKUMI = 6
	}

	public int ghostId;
	/// <summary>
	/// Taps left; UIMain takes one per tap and exorcises at exactly 0.
	/// </summary>
	public int life;
	public bool newGhost;
	public bool surpriseFlg;
	public GhostActionData actionData;

	/// <summary>
	/// Units per second, for wandering and for coming toward the player.
	/// </summary>
	private float speed = 0.3f;
	private Vector3 moveTarget;
	private GameObject player;

	void Start()
	{
		player = GameObject.Find("Player");
		moveTarget = transform.position;
	}

	void Update()
	{
		// An exorcised ghost stands still until it is gone, and nothing moves while room actions
		// are paused (cutscenes, windows) or another screen is shown.
		if (life <= 0 || !Main.roomActionFlg || Main.innerScene != Main.SCENE_MAIN)
		{
			return;
		}
		Vector3 playerPos = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
		// The surprise ghost strikes once when the player comes within 2 units.
		if (surpriseFlg && Vector3.Distance(transform.position, playerPos) < 2f)
		{
			surprise();
		}
		if (actionData.inCameraComeFlg != 0)
		{
			// Comes toward the player while the main camera sees it, stopping 1.5 units away. During
			// a cutscene the main camera is off, so nothing sees it.
			Camera cam = Camera.main;
			Vector3 view = cam != null ? cam.WorldToViewportPoint(transform.position) : Vector3.zero;
			if (view.z > 0 && view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1)
			{
				if (Vector3.Distance(transform.position, playerPos) > 1.5f)
				{
					moveTo(playerPos);
				}
				return;
			}
		}
		if (actionData.moveFlg != 0)
		{
			// Wanders slowly between random points of the room's floor area.
			if (Vector3.Distance(transform.position, moveTarget) < 0.1f)
			{
				moveTarget = new Vector3(Random.Range(1.1f, 10f), transform.position.y, Random.Range(6.4f, 13f));
			}
			moveTo(moveTarget);
		}
	}

	/// <summary>
	/// Called by UIMain.OnClick right after it takes a life. A surprise ghost strikes back, and
	/// with no life left the ghost leaves the room a second later, which frees its InRoomGhost
	/// slot.
	/// </summary>
	public void tapAction()
	{
		Debug.Log("Ghost tapAction id:" + ghostId + " life:" + life);
		if (life <= 0)
		{
			Destroy(this.gameObject, 1f);
			return;
		}
		if (surpriseFlg)
		{
			surprise();
		}
	}

	/// <summary>
	/// The talisman's effect, called by ItemUseConfirmWindow.ofudaStart after it set Main.ofudaId.
	/// </summary>
	public void ofudaEffect()
	{
		Debug.Log("Ghost ofudaEffect id:" + ghostId + " ofudaId:" + Main.ofudaId);
		switch (Main.ofudaId)
		{
		case 6:
			// The exorcism effect: one tap is enough.
			if (life > 1)
			{
				life = 1;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// One frame's step toward target at speed, without passing it.
	/// </summary>
	private void moveTo(Vector3 target)
	{
		Vector3 way = target - transform.position;
		transform.position = transform.position + way.normalized * Mathf.Min(speed * Time.deltaTime, way.magnitude);
	}

	/// <summary>
	/// Strikes the player once; Main.Update takes the damage.
	/// </summary>
	private void surprise()
	{
		Debug.Log("Ghost surprise id:" + ghostId);
		surpriseFlg = false;
		Main.sakuraDamageId = ghostId;
	}
}
