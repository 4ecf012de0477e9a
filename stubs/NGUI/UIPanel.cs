// Stand-in for NGUI (a Unity UI add-on): UIPanel, whose alpha the game sets to hide or fade a whole UI group.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
