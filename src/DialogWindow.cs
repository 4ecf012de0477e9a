/*
 * Switches a dialog between its Setting and Help child panels, turning Main.roomActionFlg off
 * while open and back on when closeWindow hides it.
 */
using UnityEngine;

public class DialogWindow : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}


    /// <summary>
    /// 画面表示
    /// </summary>
    public void showSetting() {
        GameObjectUtil.setActive(this.gameObject, "Setting", true);
        GameObjectUtil.setActive(this.gameObject, "Help", false);

        this.gameObject.SetActive(true);
        // The Setting panel is activated before show is called, so its component runs on an active
        // object.
        SettingWindow settingWindow = GameObjectUtil.getGameObject(this.gameObject, "Setting").GetComponent<SettingWindow>();
        settingWindow.show();

        Main.roomActionFlg = false;

    }


    /// <summary>
    /// 表示
    /// </summary>
    public void showHelp() {
        GameObjectUtil.setActive(this.gameObject, "Help", true);
        GameObjectUtil.setActive(this.gameObject, "Setting", false);
        this.gameObject.SetActive(true);
        Main.roomActionFlg = false;

    }


    /// <summary>
    /// 表示
    /// </summary>
    public void showLvUp() {
        // Only hides the X_button child; unlike the other show methods it does not activate this
        // window.
        GameObjectUtil.setActive(this.gameObject, "X_button", false);
        Main.roomActionFlg = false;
    }




    /// <summary>
    /// 画面閉じる
    /// </summary>
    public void closeWindow() {
        Main.roomActionFlg = true;
        this.gameObject.SetActive( false );
    }
}
