// Stand-in for NGUI (a Unity UI add-on): UICamera, the event camera. Touches are delivered by the start program,
// which sets currentTouch and currentCamera and then sends OnPress/OnClick/OnDrag with SendMessage.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
	}

	public static GameObject fallThrough;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Camera currentCamera;
}
