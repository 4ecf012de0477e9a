using UnityEngine;

/// <summary>
/// レベルアップダイアログ
/// </summary>
public class LevelUpWindow : MonoBehaviour
{
    // Use this for initialization
    void Start () {
	}
	
    /// <summary>
    /// 更新時に呼ばれます
    /// </summary>
	void Update () {
	}
    /// <summary>
    /// 「閉じる」ボタンを押した時に呼ばれます
    /// </summary>
    public void closeWindow ()
    {
        // The static flag is set before Destroy, so another script can react even though this
        // object is gone.
        UIMain.LevelUpWindowClose = true;
        // 自分を削除して
        Destroy(this.gameObject);
    }
}
