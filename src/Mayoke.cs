using UnityEngine;

/// <summary>
/// Charm goods lying on the floor (the MayokeGoods prefab, tag mayoke). Walking into them raises
/// onTrigger; a tap is handled by UIMain.OnClick.
/// </summary>
public class Mayoke : MonoBehaviour
{
	/// <summary>
	/// Resources paths of the goods' art. UserData.mayokeGoodsLevel picks how many may be chosen.
	/// </summary>
	public static string[] goodsNames = {
		"MayokeGoods/goods01",
		"MayokeGoods/goods02",
		"MayokeGoods/goods03",
		"MayokeGoods/goods04",
		"MayokeGoods/goods05",
		"MayokeGoods/goods06"
	};

	/// <summary>
	/// Index into goodsNames; it gives goodsId + 1 fires.
	/// </summary>
	public int goodsId;

	public delegate void OnTriggerDelegate(GameObject obj);
	public event OnTriggerDelegate onTrigger;

	void OnTriggerEnter(Collider other)
	{
		// Only the player's CharacterController picks the goods up.
		if (other.GetComponent<CharacterController>() != null && onTrigger != null)
		{
			Debug.Log("Mayoke trigger goodsId:" + goodsId);
			onTrigger(this.gameObject);
		}
	}
}
