using UnityEngine;

/// <summary>
/// Settings window, the "Setting" child of the dialog window. Shows the saved BGM, SE and VIBE
/// switches on its labels; each switch's button calls its handler, which flips, saves and applies
/// the switch at once.
/// </summary>
public class SettingWindow : MonoBehaviour {

	public void show() {
		setSwitchLabel("BGMSwitch", UserData.instance.data.BGMOn);
		setSwitchLabel("SESwitch", UserData.instance.data.SEOn);
		setSwitchLabel("VIBESwitch", UserData.instance.data.VIBEOn);
	}

	public void onBGMSwitch() {
		UserData.instance.data.BGMOn = !UserData.instance.data.BGMOn;
		changed();
	}

	public void onSESwitch() {
		UserData.instance.data.SEOn = !UserData.instance.data.SEOn;
		changed();
	}

	public void onVIBESwitch() {
		UserData.instance.data.VIBEOn = !UserData.instance.data.VIBEOn;
		changed();
	}

	private void changed() {
		UserData.Save();
		// Mutes or unmutes the BGM and sound-effect sources at once.
		GameObject.Find("Controller").GetComponent<Main>().SoundInitialize();
		show();
	}

	private void setSwitchLabel(string objName, bool on) {
		GameObjectUtil.getGameObject(this.gameObject, objName).GetComponent<UILabel>().text = on ? "ON" : "OFF";
	}
}
