/*
 * Runs an exchange screen where six items, three hamaya and three fuda, are bought with the fire
 * balance in UserData. An item click enlarges its icon and starts a numbered message sequence.
 * Each time MessageController raises onReaded, msgProgress goes up by one and displayMessage shows
 * the next step. The item's check step looks at ownership and price and jumps to 20, 30 or 40, so
 * the next read lands on 21, 31 or 41, and the read after that closes the panel and resets to 0.
 * From 41 the Yes and No buttons act on ChooseItem, and baseIFSetting must run first because it is
 * the only place ExchangeUI is set.
 */
using UnityEngine;

public class UIExchange : MonoBehaviour {
	
	GameObject ExchangeUI;
	/// <summary>
	/// Indexed by focusItemNum in FocusItem, which reads entries 0 to 5 in click order: hamaya01 to
	/// hamaya03, then fuda01 to fuda03.
	/// </summary>
	public GameObject[] ItemGameObj;
	public GameObject MessageExchange;

	UserData userData;
	MessageController mc;
	int focusItemNum;
	/// <summary>
	/// Step of the message sequence; 0 means idle, and onReaded ignores reads while it is 0.
	/// </summary>
	int msgProgress;
	/// <summary>
	/// Item found affordable, 1 to 3 for hamaya and 4 to 6 for fuda. It is 0 until the first such
	/// choice, and Yes and No treat 0 as the hamaya group.
	/// </summary>
	int ChooseItem;
	
	void Awake () {
		// Taken in Awake so it is set before Start and before any click handler reads ownership or
		// fire.
		this.userData = UserData.instance;
	}
	
	// Use this for initialization
	void Start () {
		this.mc = MessageExchange.GetComponent<MessageController>();
		// Routes every finished message back into onReaded, which drives the sequence forward.
		this.mc.onReaded += onReaded;
		this.msgProgress = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Switches the shared base interface to exchange mode: the dictionary, exchange and room
	/// buttons stay on, other base and dictionary widgets are hidden, and the exchange title, item
	/// area and both tabs are shown.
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
		
		GameObject DictUI = GameObjectUtil.getGameObject(this.gameObject, "DictUI");
		GameObjectUtil.setActive(DictUI, "dictTitle", false);
		GameObjectUtil.setActive(DictUI, "rightGhostTab", false);
		GameObjectUtil.setActive(DictUI, "rightMayokeTab", false);
		GameObjectUtil.setActive(DictUI, "comp", false);
		GameObjectUtil.setActive(DictUI, "DictionaryArrow", false);
		GameObjectUtil.setActive(DictUI, "GoodsArrow", false);
		
		// Cached here; setHamayaMode, setOfudaMode, displayMessage and the Yes and No handlers all
		// dereference this field.
		ExchangeUI = GameObjectUtil.getGameObject(this.gameObject, "ExchangeUI");
		GameObjectUtil.setActive(ExchangeUI, "changeTitle", true);
		GameObjectUtil.setActive(ExchangeUI, "ExchangeItem", true);
		GameObjectUtil.setActive(ExchangeUI, "rightHamayaTab", true);
		GameObjectUtil.setActive(ExchangeUI, "rightOfudaTab", true);
		
		MessageExchange.SetActive(true);
	}
	
	public void setHamayaMode() {
		// A confirmation left open is cancelled, so its Yes cannot buy on an old check.
		NoButtonClick();
		// NGUI draws the higher depth on top, so 501 over 500 brings the hamaya tab background in
		// front.
		GameObject.Find("rightHamayaBG").GetComponent<UISprite>().depth = 501;
		GameObject.Find("rightOfudaBG").GetComponent<UISprite>().depth  = 500;

		GameObject ExchangeItem = GameObjectUtil.getGameObject(ExchangeUI, "ExchangeItem");
		GameObjectUtil.setActive(ExchangeItem, "hamaya01", true);
		GameObjectUtil.setActive(ExchangeItem, "hamaya02", true);
		GameObjectUtil.setActive(ExchangeItem, "hamaya03", true);

		// The item objects are activated above first because GameObject.Find only finds active
		// objects. Markers are only switched on here, never off.
		if(userData.data.hamaya01) {
			GameObjectUtil.setActive(GameObject.Find("hamaya01"), "FinishExchange01", true);
		}
		if(userData.data.hamaya02) {
			GameObjectUtil.setActive(GameObject.Find("hamaya02"), "FinishExchange02", true);
		}
		if(userData.data.hamaya03) {
			GameObjectUtil.setActive(GameObject.Find("hamaya03"), "FinishExchange03", true);
		}

		GameObjectUtil.setActive(ExchangeItem, "fuda01", false);
		GameObjectUtil.setActive(ExchangeItem, "fuda02", false);
		GameObjectUtil.setActive(ExchangeItem, "fuda03", false);
	}

	/// <summary>
	/// Shows message 180 with msgProgress left at 0, so onReaded does not advance past it.
	/// </summary>
	public void startMessage() {
		this.msgProgress = 0;
		displayMessage();
	}

	public void setOfudaMode() {
		// Runs before this mode's own setActive calls. When ChooseItem is 0 to 3, the hamaya icons
		// it re-enables are hidden again below.
		NoButtonClick();
		GameObject.Find("rightHamayaBG").GetComponent<UISprite>().depth = 500;
		GameObject.Find("rightOfudaBG").GetComponent<UISprite>().depth  = 501;

		GameObject ExchangeItem = GameObjectUtil.getGameObject(ExchangeUI, "ExchangeItem");
		GameObjectUtil.setActive(ExchangeItem, "hamaya01", false);
		GameObjectUtil.setActive(ExchangeItem, "hamaya02", false);
		GameObjectUtil.setActive(ExchangeItem, "hamaya03", false);
		
		GameObjectUtil.setActive(ExchangeItem, "fuda01", true);
		GameObjectUtil.setActive(ExchangeItem, "fuda02", true);
		GameObjectUtil.setActive(ExchangeItem, "fuda03", true);

		if (userData.data.fuda01) {
			GameObjectUtil.setActive(GameObject.Find("fuda01"), "FinishExchange04", true);
		}
		if (userData.data.fuda02) {
			GameObjectUtil.setActive(GameObject.Find("fuda02"), "FinishExchange05", true);
		}
		if (userData.data.fuda03) {
			GameObjectUtil.setActive(GameObject.Find("fuda03"), "FinishExchange06", true);
		}
	}

	private void displayMessage() {
		switch(msgProgress) {
		case 0:
			this.mc.show(MessageData.MasterByID(180).text, 2);
			break;
		case 1:
			// The panel is shown again because steps 22, 32 and 42 hide it when a sequence ends.
			MessageExchange.SetActive(true);
			this.mc.show(MessageData.MasterByID(181).text, 2);
			// Ownership is tested before price, so an owned item goes to 20 even with too little
			// fire. Each branch sets the step just before its result step, since onReaded adds one
			// before showing it. Example: fire 40 with hamaya01 unowned gives 30, and the next
			// read shows message 192 at step 31.
			if(userData.data.hamaya01){
				this.msgProgress = 20;
			}else if(userData.data.fire<50) {
				this.msgProgress = 30;
			}else{
				this.msgProgress = 40;
				this.ChooseItem = 1;
			}
			break;
		case 2:
			this.mc.show(MessageData.MasterByID(182).text, 2);
			break;
		case 3:
			this.mc.show(MessageData.MasterByID(183).text, 2);
			if(userData.data.hamaya02){
				this.msgProgress = 20;
			}else if(userData.data.fire<1000) {
				this.msgProgress = 30;
			}else{
				this.msgProgress = 40;
				this.ChooseItem = 2;
			}
			break;
		case 4:
			this.mc.show(MessageData.MasterByID(184).text, 2);
			if(userData.data.hamaya03){
				this.msgProgress = 20;
			}else if(userData.data.fire<10000) {
				this.msgProgress = 30;
			}else{
				this.msgProgress = 40;
				this.ChooseItem = 3;
			}
			break;
		case 5:
			MessageExchange.SetActive(true);
			this.mc.show(MessageData.MasterByID(185).text, 2);
			break;
		case 6:
			MessageExchange.SetActive(true);
			this.mc.show(MessageData.MasterByID(186).text, 2);
			if(userData.data.fuda01){
				this.msgProgress = 20;
			}else if(userData.data.fire<500){
				this.msgProgress = 30;
			}else{
				this.msgProgress = 40;
				this.ChooseItem = 4;
			}
			break;
		case 7:
			this.mc.show(MessageData.MasterByID(187).text, 2);
			break;
		case 8:
			this.mc.show(MessageData.MasterByID(188).text, 2);
			if(userData.data.fuda02){
				this.msgProgress = 20;
				return;
			}else if(userData.data.fire<5000){
				this.msgProgress = 30;
			}else{
				this.msgProgress = 40;
				this.ChooseItem = 5;
			}
			break;
		case 9:
			this.mc.show(MessageData.MasterByID(189).text, 2);
			break;
		case 10:
			this.mc.show(MessageData.MasterByID(190).text, 2);
			if(userData.data.fuda03){
				this.msgProgress = 20;
				return;
			}else if(userData.data.fire<50000){
				this.msgProgress = 30;
			}else{
				this.msgProgress = 40;
				this.ChooseItem = 6;
			}
			break;
		// Result steps: 21 follows an owned item, 31 too little fire, and 41 an affordable one.
		case 21:
			this.mc.show(MessageData.MasterByID(193).text, 2);
			break;
		case 22:
			// Closing step: hides the panel and returns to idle, so later reads are ignored.
			MessageExchange.SetActive(false);
			this.msgProgress = 0;
			break;
		case 31:
			this.mc.show(MessageData.MasterByID(192).text, 2);
			break;
		case 32:
			MessageExchange.SetActive(false);
			this.msgProgress = 0;
			break;
		case 41:
			this.mc.show(MessageData.MasterByID(191).text, 2);
			
			// All six item icons are hidden and only the change_ object for ChooseItem is shown;
			// Yes or No restores the icons.
			GameObject ExchangeItem = GameObjectUtil.getGameObject(ExchangeUI, "ExchangeItem");
			GameObjectUtil.setActive(ExchangeItem, "hamaya01", false);
			GameObjectUtil.setActive(ExchangeItem, "hamaya02", false);
			GameObjectUtil.setActive(ExchangeItem, "hamaya03", false);
			GameObjectUtil.setActive(ExchangeItem, "fuda01", false);
			GameObjectUtil.setActive(ExchangeItem, "fuda02", false);
			GameObjectUtil.setActive(ExchangeItem, "fuda03", false);
			switch(ChooseItem) {
			case 1:
				GameObjectUtil.setActive(ExchangeItem, "change_hamaya01", true);
				break;
			case 2:
				GameObjectUtil.setActive(ExchangeItem, "change_hamaya02", true);
				break;
			case 3:
				GameObjectUtil.setActive(ExchangeItem, "change_hamaya03", true);
				break;
			case 4:
				GameObjectUtil.setActive(ExchangeItem, "change_fuda01", true);
				break;
			case 5:
				GameObjectUtil.setActive(ExchangeItem, "change_fuda02", true);
				break;
			case 6:
				GameObjectUtil.setActive(ExchangeItem, "change_fuda03", true);
				break;
			default:
				break;
			}
			break;
		case 42:
			MessageExchange.SetActive(false);
			this.msgProgress = 0;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each item click sets its icon index and the first step of its sequence: 1, 2, 4, 5, 7 or 9.
	/// hamaya01 and hamaya03 start on their check step; the other items show one message first.
	/// </summary>
	public void hamaya01Click() {
		this.focusItemNum = 0;
		FocusItem();
		this.msgProgress = 1;
		displayMessage();
	}

	public void hamaya02Click() {
		this.focusItemNum = 1;
		FocusItem();
		this.msgProgress = 2;
		displayMessage();
	}

	public void hamaya03Click() {
		this.focusItemNum = 2;
		FocusItem();
		this.msgProgress = 4;
		displayMessage();
	}

	public void ofuda01Click() {
		this.focusItemNum = 3;
		FocusItem();
		this.msgProgress = 5;
		displayMessage();
	}

	public void ofuda02Click() {
		this.focusItemNum = 4;
		FocusItem();
		this.msgProgress = 7;
		displayMessage();
	}

	public void ofuda03Click() {
		this.focusItemNum = 5;
		FocusItem();
		this.msgProgress = 9;
		displayMessage();
	}

	/// <summary>
	/// Restores the icon group that ChooseItem belongs to and hides its change_ objects, then pays
	/// for the item.
	/// </summary>
	public void YesButtonClick() {
		GameObject ExchangeItem = GameObjectUtil.getGameObject(ExchangeUI, "ExchangeItem");
		if(ChooseItem <= 3) {
			GameObjectUtil.setActive(ExchangeItem, "hamaya01", true);
			GameObjectUtil.setActive(ExchangeItem, "hamaya02", true);
			GameObjectUtil.setActive(ExchangeItem, "hamaya03", true);
			GameObjectUtil.setActive(ExchangeItem, "change_hamaya01", false);
			GameObjectUtil.setActive(ExchangeItem, "change_hamaya02", false);
			GameObjectUtil.setActive(ExchangeItem, "change_hamaya03", false);
		}else{
			GameObjectUtil.setActive(ExchangeItem, "fuda01", true);
			GameObjectUtil.setActive(ExchangeItem, "fuda02", true);
			GameObjectUtil.setActive(ExchangeItem, "fuda03", true);
			GameObjectUtil.setActive(ExchangeItem, "change_fuda01", false);
			GameObjectUtil.setActive(ExchangeItem, "change_fuda02", false);
			GameObjectUtil.setActive(ExchangeItem, "change_fuda03", false);
		}
		// Fire is not read again here; the deduction relies on the check made when ChooseItem was
		// set. Example: fire 1200 and ChooseItem 2 leave 200 fire, hamaya02 owned and hamayaSCount
		// 5. Cases 3 and 6 set no count.
		switch(ChooseItem) {
		case 1:
			userData.data.fire = userData.data.fire - 50;
			userData.data.hamaya01 = true;
			userData.data.hamayaSCount = 1;
			GameObjectUtil.setActive(GameObject.Find("hamaya01"), "FinishExchange01", true);
			break;
		case 2:
			userData.data.fire = userData.data.fire - 1000;
			userData.data.hamaya02 = true;
			userData.data.hamayaSCount = 5;
			GameObjectUtil.setActive(GameObject.Find("hamaya02"), "FinishExchange02", true);
			break;
		case 3:
			userData.data.fire = userData.data.fire - 10000;
			userData.data.hamaya03 = true;
			GameObjectUtil.setActive(GameObject.Find("hamaya03"), "FinishExchange03", true);
			break;
		case 4:
			userData.data.fire = userData.data.fire - 500;
			userData.data.fuda01 = true;
			userData.data.fudaSCount = 1;
			GameObjectUtil.setActive(GameObject.Find("fuda01"), "FinishExchange04", true);
			break;
		case 5:
			userData.data.fire = userData.data.fire - 5000;
			userData.data.fuda02 = true;
			userData.data.fudaSCount = 3;
			GameObjectUtil.setActive(GameObject.Find("fuda02"), "FinishExchange05", true);
			break;
		case 6:
			userData.data.fire = userData.data.fire - 50000;
			userData.data.fuda03 = true;
			GameObjectUtil.setActive(GameObject.Find("fuda03"), "FinishExchange06", true);
			break;
		default:
			break;
		}
		// Saves after every Yes, including when ChooseItem matches no case.
		UserData.Save();
		
	}

	/// <summary>
	/// Restores the icon group ChooseItem belongs to and hides its change_ objects, without
	/// touching fire or ownership.
	/// </summary>
	public void NoButtonClick() {
		if(ChooseItem <= 3) {
			GameObject ExchangeItem = GameObjectUtil.getGameObject(ExchangeUI, "ExchangeItem");
			GameObjectUtil.setActive(ExchangeItem, "hamaya01", true);
			GameObjectUtil.setActive(ExchangeItem, "hamaya02", true);
			GameObjectUtil.setActive(ExchangeItem, "hamaya03", true);
			GameObjectUtil.setActive(ExchangeItem, "change_hamaya01", false);
			GameObjectUtil.setActive(ExchangeItem, "change_hamaya02", false);
			GameObjectUtil.setActive(ExchangeItem, "change_hamaya03", false);
		}else{
			GameObject ExchangeItem = GameObjectUtil.getGameObject(ExchangeUI, "ExchangeItem");
			GameObjectUtil.setActive(ExchangeItem, "fuda01", true);
			GameObjectUtil.setActive(ExchangeItem, "fuda02", true);
			GameObjectUtil.setActive(ExchangeItem, "fuda03", true);
			GameObjectUtil.setActive(ExchangeItem, "change_fuda01", false);
			GameObjectUtil.setActive(ExchangeItem, "change_fuda02", false);
			GameObjectUtil.setActive(ExchangeItem, "change_fuda03", false);
		}
	}

	/// <summary>
	/// Scales the focused icon to 1.2 and every other icon back to 1.0. The 1.1 threshold skips
	/// icons already at the right size.
	/// </summary>
	public void FocusItem() {
		for(int i=0; i<6; i++) {
			if(focusItemNum == i) {
				if(ItemGameObj[i].transform.localScale.x < 1.1f) {
					ItemGameObj[i].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				}
			}else{
				if(ItemGameObj[i].transform.localScale.x > 1.1f) {
					ItemGameObj[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Called by MessageController after each message is read. Because it only advances from a
	/// nonzero step, reads outside a sequence never start one.
	/// </summary>
	private void onReaded() {
		 if(this.msgProgress != 0) {
			this.msgProgress++;
			displayMessage();
		 }
	}

}
