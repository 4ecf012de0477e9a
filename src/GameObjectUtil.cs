using UnityEngine;

public class GameObjectUtil : MonoBehaviour
{
	/// <summary>
	/// 子のGameObjectをActiveにするかどうかの設定
	/// </summary>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	/// <param name='objName'>
	/// Object name.
	/// </param>
	/// <param name='active'>
	/// Active.
	/// </param>
	public static void setActive (GameObject parent, string objName, bool active)
	{
		// objName is looked up only among direct children, unless it contains a path.
		getGameObject (parent, objName).SetActive (active);
	}
	
	/// <summary>
	/// 子のGameObjectの取得
	/// </summary>
	/// <returns>
	/// The game object.
	/// </returns>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	/// <param name='objName'>
	/// Object name.
	/// </param>
	public static GameObject getGameObject (GameObject parent, string objName)
	{
		// Throws if there is no child with that name.
		return parent.transform.Find (objName).gameObject;
	}
}
