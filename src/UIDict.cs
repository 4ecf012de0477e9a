using UnityEngine;

/// <summary>
/// Dictionary screen on the UI camera's object, beside UIMain and UIExchange. Main enables it and
/// calls baseIFSetting, setGhostMode and ghostDictReload when the dictionary opens, and disables
/// it when another screen opens.
/// </summary>
public class UIDict : MonoBehaviour {

	/// <summary>
	/// Screen buttons on and the room-only parts off, the dictionary's parts on and the exchange's
	/// off. comp is shown once every ghost has been met.
	/// </summary>
	public void baseIFSetting() {
		GameObject BaseIF = GameObjectUtil.getGameObject(this.gameObject, "BaseIF");
		GameObjectUtil.setActive(BaseIF, "ButtonDictionary", true);
		GameObjectUtil.setActive(BaseIF, "ButtonExchange", true);
		GameObjectUtil.setActive(BaseIF, "ButtonRoom", true);

		GameObjectUtil.setActive(BaseIF, "ButtonCapture", false);
		GameObjectUtil.setActive(BaseIF, "InRoomGhost", false);

		GameObjectUtil.setActive(BaseIF, "RightBG", false);
		GameObjectUtil.setActive(BaseIF, "RightBGRed", false);

		GameObjectUtil.setActive(BaseIF, "ButtonHelp", false);
		GameObjectUtil.setActive(BaseIF, "ButtonSetting", false);

		GameObjectUtil.setActive(BaseIF, "ButtonCM", false);
		GameObjectUtil.setActive(BaseIF, "ButtonReturn", false);
		GameObjectUtil.setActive(BaseIF, "ButtonItemUse", false);
		GameObjectUtil.setActive(BaseIF, "doubleOfuda", false);

		GameObjectUtil.setActive(BaseIF, "LevelUpsign", false);
		GameObjectUtil.setActive(BaseIF, "GhostLock", false);

		GameObjectUtil.setActive(BaseIF, "NewGhostCount", false);
		GameObjectUtil.setActive(BaseIF, "NewGhost", false);

		GameObjectUtil.setActive(BaseIF, "interAds", false);

		bool comp = true;
		for (int i = 1; i <= 35; i++) {
			if (!UserData.instance.data.debutGhostIds.Contains(i)) {
				comp = false;
			}
		}
		GameObject DictUI = GameObjectUtil.getGameObject(this.gameObject, "DictUI");
		GameObjectUtil.setActive(DictUI, "dictTitle", true);
		GameObjectUtil.setActive(DictUI, "rightGhostTab", true);
		GameObjectUtil.setActive(DictUI, "rightMayokeTab", true);
		GameObjectUtil.setActive(DictUI, "DictionaryArrow", true);
		GameObjectUtil.setActive(DictUI, "DictDetailUI", false);
		GameObjectUtil.setActive(DictUI, "comp", comp);

		GameObject ExchangeUI = GameObjectUtil.getGameObject(this.gameObject, "ExchangeUI");
		GameObjectUtil.setActive(ExchangeUI, "changeTitle", false);
		GameObjectUtil.setActive(ExchangeUI, "ExchangeItem", false);
		GameObjectUtil.setActive(ExchangeUI, "rightHamayaTab", false);
		GameObjectUtil.setActive(ExchangeUI, "rightOfudaTab", false);
		GameObjectUtil.setActive(ExchangeUI, "MessageExchange", false);
	}

	/// <summary>
	/// The ghost tab in front of the goods tab (501 over 500), the way UIExchange.setHamayaMode
	/// puts its tab in front.
	/// </summary>
	public void setGhostMode() {
		GameObject.Find("rightGhostBG").GetComponent<UISprite>().depth = 501;
		GameObject.Find("rightMayokeBG").GetComponent<UISprite>().depth = 500;

		GameObject DictUI = GameObjectUtil.getGameObject(this.gameObject, "DictUI");
		GameObjectUtil.setActive(DictUI, "DictionaryArrow", true);
		GameObjectUtil.setActive(DictUI, "GoodsArrow", false);
	}

	/// <summary>
	/// One entry per ghost id 1 to 35 under the ghost tab (rightGhostTab/DictEntries, hidden with
	/// the tab by the other screens' baseIFSetting): a ghost met shows its name and how many were
	/// exorcised, for example "YURI x3"; a ghost not met yet shows nothing.
	/// </summary>
	public void ghostDictReload() {
		UserData userData = UserData.instance;
		GameObject entries = GameObjectUtil.getGameObject(this.gameObject, "DictUI/rightGhostTab/DictEntries");
		for (int i = 1; i <= 35; i++) {
			UILabel label = GameObjectUtil.getGameObject(entries, "dictGhost" + i.ToString("00")).GetComponent<UILabel>();
			if (userData.data.debutGhostIds.Contains(i)) {
				label.text = GhostData.MasterByID(i).name + " x" + userData.data.ghostCount[i - 1];
			} else {
				label.text = "";
			}
		}
	}
}
