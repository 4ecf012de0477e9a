// The game's three scenes, built in code with what the game's scripts look up or read: the objects
// by the names and tags the code finds, the components it gets, and the inspector values. The room
// lies in world space around UIMain's player start points; the UI hangs under "UI Root" at the
// origin, one unit per pixel from the screen's center. Art is blank.
using System.Collections.Generic;
using UnityEngine;

public static partial class GamePlayer
{
	/// <summary>
	/// Makes one scene node. A parentless node joins roots, which Find searches for inactive
	/// objects, and it reaches every child through Search. The position is local, set after
	/// parenting, and the UI chain sits at its parents' origin, so a UI node's offsets are pixels
	/// from the screen's center: Finger1 at (-500, 220) has UIPoint (width/2 - 500, height/2 +
	/// 220).
	/// </summary>
	static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		else roots.Add(go);
		// Set after the parent is assigned, so x, y and z are relative to the parent. Rotation and
		// scale are then reset so that no inherited transform skews those offsets.
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		if (tag != null) go.tag = tag;
		// Deactivated last, after its tag is set. A node built under an inactive parent keeps its
		// own active flag but is still not activeInHierarchy, so tap reports it as not shown.
		if (!active) go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	// A tappable NGUI widget (sprite and collider).
	static GameObject Button(string name, GameObject parent, float x, float y, bool active = true)
	{
		// The 80x80 box is centered on the node. UIUnder counts a point as over the button within
		// 40 pixels of its center on each axis.
		GameObject go = Node(name, parent, x, y, 0, active);
		Add<UISprite>(go);
		Add<BoxCollider>(go).size = new Vector3(80, 80, 1);
		return go;
	}

	// A window's backdrop: the full-screen collider behind its parts that an NGUI window has.
	static GameObject Backdrop(GameObject go)
	{
		// Sized from the screen as it is at build time. BlockingWindow only treats a box as a
		// backdrop if it is at least the current screen size and its parent is the window, so
		// callers pass a direct child of the window root.
		Add<BoxCollider>(go).size = new Vector3(Screen.width, Screen.height, 1);
		return go;
	}

	// A button's NGUI wiring: a tap on it calls the method on the target (a collider takes the tap).
	static void Wire(GameObject button, GameObject target, string method)
	{
		// Only objects without a collider get this 80x40 box, such as the setting labels. Buttons
		// keep their 80x80 box.
		if (button.GetComponent<Collider>() == null) Add<BoxCollider>(button).size = new Vector3(80, 40, 1);
		// ButtonWiring's OnClick passes no argument to Call, so the target method must take no
		// parameters. Call searches every MonoBehaviour on the target, even on an inactive window.
		ButtonWiring w = Add<ButtonWiring>(button);
		w.target = target;
		w.method = method;
	}

	/// <summary>
	/// Returns the UILabel component, not its GameObject, which is what the UIMain and Main label
	/// fields take.
	/// </summary>
	static UILabel Label(string name, GameObject parent, float x, float y, bool active = true)
	{
		return Add<UILabel>(Node(name, parent, x, y, 0, active));
	}

	static AudioSource Sound(string name, GameObject parent, string tag)
	{
		// The tag goes on the node, and each clip is a fresh AudioClip named after it.
		AudioSource a = Add<AudioSource>(Node(name, parent, 0, 0, 0, true, tag));
		a.clip = new AudioClip { name = name };
		return a;
	}

	// A message area: MessageController with the parts it shows and the story fades.
	static GameObject MessageArea(string name, GameObject parent, float y, bool active = true)
	{
		// A 1000x160 box spans the area, so a tap anywhere on it reaches MessageController. The
		// item window moves its area to z -2 after this returns.
		GameObject go = Node(name, parent, 0, y, 0, active);
		Add<UISprite>(go);
		Add<BoxCollider>(go).size = new Vector3(1000, 160, 1);
		Add<MessageController>(go);
		Add<UISprite>(Node("MessageBG", go));
		Add<UILabel>(Node("talker01", go, -420, 0));
		Add<UILabel>(Node("MessageLabel", go, 40, 0));
		return go;
	}

	// The first scene: InitGame loads "splash" after 1 s.
	static void BuildFirst()
	{
		Add<InitGame>(Node("InitGame", null));
	}

	// The splash: a tap on the screen (after AllowTime) or the timer loads the room.
	static void BuildSplash()
	{
		LoadScene load = Add<LoadScene>(Node("Splash", null));
		// "Main" matches the name Setup registers for BuildMain. The screen tap counts only after
		// 0.5 s, and the timer loads the scene after 3 s.
		load.Target = "Main";
		load.OnScreenClickLoad = true;
		load.OnTimeLoad = true;
		load.LoadTime = 3f;
		load.AllowTime = 0.5f;
	}

	static readonly string[] seNames = {
		"SeHamayaUsed", "Sefabjorei", "SeBedGhost", "SeClosetGhost", "SeJorei", "SeJog", "SeKasumi", "SeLevelUp",
		"SeMayokeGot", "SePhenomenon", "SePolter", "SeBloodSplash", "SeBloodHand", "SeButton", "SeScreenShot"
	};
	/// <summary>
	/// ExcBgm is later fetched by name for ui.excbgm, so it must stay in this list.
	/// </summary>
	static readonly string[] bgmNames = { "ExcBgm", "DictionaryBgm", "ExchangeBgm", "EdBgm1", "EdBgm2" };

	// The room.
	static void BuildMain()
	{
		// ---- the room (world space) ----
		GameObject player = Node("Player", null, 12.46f, -2.222f, 6.022f);
		player.transform.rotation = Quaternion.Euler(0f, -60f, 0f);
		Add<CharacterController>(player);
		// Tagged MainCamera, so it becomes Camera.main, which RoomPoint uses to project room
		// objects to the screen. As a child of Player at its origin, it moves and turns with the
		// player.
		GameObject mainCam = Node("Main Camera", player, 0, 0, 0, true, "MainCamera");
		Camera mainCamera = Add<Camera>(mainCam);
		AudioSource roomBgm = Add<AudioSource>(mainCam);
		roomBgm.clip = new AudioClip { name = "RoomBgm" };
		roomBgm.Play();
		// Offset in the camera's own space, so it stays at the same place in view as the camera
		// turns.
		GameObject hamayaBase = Node("HamayaBase", mainCam, 0.3f, -0.3f, 0.6f);

		GameObject mainLight = Node("mainLight", null, 6f, 1.5f, 10.5f);
		Light light = Add<Light>(mainLight);
		light.intensity = 1.04f;
		light.range = 20f;
		Add<LightEffect>(mainLight);
		GameObject ghostLight = Node("FirstGhostLight", null, 6f, 1.5f, 10.5f);
		Add<Light>(ghostLight).intensity = 1.04f;
		Add<LightEffect>(ghostLight);

		GameObject itemCam = Node("ItemCamera", null, 0, 0, -2000);
		Camera itemCamera = Add<Camera>(itemCam);
		Node("exo_comp", itemCam, 0, 0, 5, false);
		// Inactive with its face renderer, which ui.KasumiFace receives.
		GameObject kasumi = Node("KASUMI", itemCam, 0, -1, 5, false);
		GameObject kasumiFace = Node("fem1_head", kasumi, 0, 1.5f, 0);
		Add<Renderer>(kasumiFace);
		Node("kasumi_comp", kasumi, 0, 0, 0, false);
		Camera dictCamera = Add<Camera>(Node("DictCamera", null, 0, 0, -3000));
		Camera exchangeCamera = Add<Camera>(Node("ExchangeCamera", null, 0, 0, -4000));

		GameObject sounds = Node("Sounds", null);
		foreach (string se in seNames) Sound(se, sounds, "SoundEffect");
		foreach (string bgm in bgmNames) Sound(bgm, sounds, "BGM");

		// Poltergeist furniture: the Animator shows state "polter" while its "start" flag is set.
		string[] polter = { "animate_sofa", "animate_chair1", "animate_chair2", "animate_chair3", "animate_bed" };
		// Each row is an (x, z) pair for the same index in polter, with y fixed at -3.5:
		// animate_bed stands at (6, -3.5, 15.8). Both arrays need the same length, since the loop
		// runs over polter.
		float[,] polterPos = { { 13.5f, 10f }, { -2.5f, 7f }, { -2.5f, 10f }, { -2.5f, 14f }, { 6f, 15.8f } };
		for (int i = 0; i < polter.Length; i++)
		{
			GameObject go = Node(polter[i], null, polterPos[i, 0], -3.5f, polterPos[i, 1]);
			Animator anim = Add<Animator>(go);
			// PolternController's animStateName below names the same state, so the two strings
			// must agree.
			anim.stateForFlag["start"] = "polter";
			anim.defaultState = "idle";
			Add<PolternController>(go).animStateName = "polter";
		}

		// The props stand by the walls, each within tap reach (8 units) of a start point that faces it
		// (UIMain.playerPosChange): door_room and radio from point 3, refrigerator, trashbag and
		// doorFrame_1 from point 4, photo_frame and openurl from point 1.
		// Doors (tag door): the room door and the closet swing about y, the refrigerator uses its own sounds.
		string[] doors = { "door_room", "door_closet", "refrigerator" };
		// Pairs of (x, z) in the order of doors, with y fixed at -2.5.
		float[,] doorPos = { { 14f, 12.5f }, { 9f, 16f }, { 4.5f, 5.3f } };
		for (int i = 0; i < doors.Length; i++)
		{
			GameObject go = Node(doors[i], null, doorPos[i, 0], -2.5f, doorPos[i, 1], true, "door");
			Add<AudioSource>(go);
			Add<BoxCollider>(go).size = new Vector3(1f, 2.2f, 1f);
			DoorController door = Add<DoorController>(go);
			door.openSpeed = 30f;
			door.closeTime = 3f;
			// Depends on the order of doors: only the closet (index 1) gets leftVal -1, and only
			// the refrigerator (index 2) gets doortype 1.
			door.leftVal = i == 1 ? -1 : 1;
			door.doortype = i == 2 ? 1 : 0;
		}

		GameObject trash = Node("trashbag", null, 7.5f, -4f, 5.5f);
		Add<Animation>(trash);
		Add<AudioSource>(trash);
		Add<BoxCollider>(trash).size = new Vector3(0.6f, 0.8f, 0.6f);
		Add<trashbag>(trash);

		GameObject frame = Node("photo_frame", null, 3.5f, -1f, 15.9f, true, "photo_frame");
		Add<AudioSource>(frame);
		Add<BoxCollider>(frame).size = new Vector3(0.6f, 0.8f, 0.1f);
		PhotoFrame photo = Add<PhotoFrame>(frame);
		photo.photoFrame = new GameObject[3];
		// Three photo children, of which only photo01 (i == 0) starts active.
		for (int i = 0; i < 3; i++) photo.photoFrame[i] = Node("photo0" + (i + 1), frame, 0, 0, 0, i == 0);

		GameObject radio = Node("radio", null, 13.5f, -2.5f, 8f);
		Add<AudioSource>(radio);
		Add<BoxCollider>(radio).size = new Vector3(0.5f, 0.4f, 0.4f);
		Add<PlaySoundOnClick>(radio);
		GameObject doorFrame = Node("doorFrame_1", null, 9.5f, -2.5f, 5.2f);
		Add<AudioSource>(doorFrame);
		Add<BoxCollider>(doorFrame).size = new Vector3(0.2f, 2.4f, 1.2f);
		Add<PlaySoundOnClick>(doorFrame);
		Node("doorWing_1", null, 9.5f, -2.5f, 5.1f);
		Add<BoxCollider>(Node("openurl", null, 1.5f, -1f, 15.9f, true, "openurl")).size = new Vector3(0.8f, 1f, 0.1f);

		Node("Effects", null);
		Add<IMobileBunner>(Node("IMobileController", null));
		SocialSend social = Add<SocialSend>(Node("SocialSend", null));
		social.DefaultText = "Exorcising ghosts in my room! #ghostroom";
		social.ServerText.Android = "http://app.exorcism.example/res/exorcism/share_android.txt";
		social.ServerText.Kindle = "http://app.exorcism.example/res/exorcism/share_kindle.txt";
		social.ServerText.IOs = "http://app.exorcism.example/res/exorcism/share_ios.txt";
		// 3600 seconds, one hour.
		social.WaitSecForServerReget = 3600f;

		// The level stories' props.
		string[] levels = { "Lv5", "Lv8_35", "Lv11", "Lv13", "Lv15", "Lv17", "Lv19", "Lv21", "Lv23", "Lv25", "Lv27", "Lv30", "Lv32" };
		Dictionary<string, GameObject> lv = new Dictionary<string, GameObject>();
		// All level props stand at the same point, inactive. Each is stored under its name for the
		// UIMain field assignment below.
		foreach (string name in levels) lv[name] = Node(name, null, 6f, -2f, 12f, false);

		// ---- the UI ----
		GameObject uiRoot = Node("UI Root", null);
		// Every UI object hangs under this panel. IsUI walks up the parents looking for a UIPanel,
		// so it holds for every descendant.
		Add<UIPanel>(uiRoot);
		// Named "UICamera" because RoomReceiver and Touch look it up by that name. It holds
		// UIMain, so room taps are pressed on this object, and Touch makes its Camera
		// UICamera.currentCamera.
		GameObject uiCam = Node("UICamera", uiRoot);
		Camera uiCamera = Add<Camera>(uiCam);
		Add<UICamera>(uiCam);
		UIMain ui = Add<UIMain>(uiCam);
		UIExchange exchange = Add<UIExchange>(uiCam);
		Add<UIDict>(uiCam);

		GameObject baseIF = Node("BaseIF", uiCam);
		GameObject dictButton = Button("ButtonDictionary", baseIF, -500, 270);
		GameObject newGhostBadge = Node("newGhostBadge", dictButton, 30, 30);
		Button("ButtonExchange", baseIF, -400, 270);
		Button("ButtonRoom", baseIF, -300, 270);
		Button("ButtonHelp", baseIF, 500, 270);
		Button("ButtonSetting", baseIF, 400, 270);
		Button("ButtonReturn", baseIF, -500, -270);
		Add<Screenshot>(Button("ButtonCapture", baseIF, 500, -270));
		UILabel ghostCount = Label("InRoomGhost", baseIF, 450, 200);
		Label("NewGhostCount", baseIF, -500, 200);
		Button("ButtonItemUse", baseIF, 400, -270);
		GameObject interAds = Button("interAds", baseIF, 300, -200);
		Add<IMobileOnClick>(interAds);
		GameObject ghostLock = Node("GhostLock", baseIF, 300, -270);
		// Starts inactive, so a tap on it fails until the game shows it.
		GameObject lockOff = Button("LockOff", ghostLock, 0, 0, false);
		Node("doubleOfuda", baseIF, 200, 270, 0, false);
		GameObject rightBG = Node("RightBG", baseIF, 450, 200);
		GameObject rightBGRed = Node("RightBGRed", baseIF, 450, 200, 0, false);
		GameObject cmButton = Button("ButtonCM", baseIF, 300, -130, false);
		Add<IMobileBunner>(cmButton);
		GameObject levelUpSign = Button("LevelUpsign", baseIF, -350, 140, false);
		GameObject newGhost = Node("NewGhost", baseIF, 450, 150, 0, false);

		GameObject levelMeter = Node("LevelMeter", uiCam, -350, 200);
		Add<UIWidget>(levelMeter);
		UILabel lvLabel = Label("LvLabel", levelMeter, -60, 0);
		UILabel pointLabel = Label("PointLabel", levelMeter, 60, 0);
		GameObject nextLv = Node("NextLv", levelMeter, 0, -30);
		UILabel nextPointLabel = Label("NextPointLabel", nextLv, 60, 0);
		UILabel maxLvLabel = Label("MaxLvLabel", levelMeter, 0, -30, false);
		GameObject buyButton = Button("ButtonBuyItem", uiCam, -200, 200);

		GameObject messageArea = MessageArea("MessageArea", uiCam, -220, false);
		GameObject black = Node("BlackBGPanel", uiCam, 0, 0, 0, false);
		Add<UIPanel>(black);
		foreach (string panel in new[] { "AppearancePanel", "WhiteBGPanel", "SchoolPanel", "EndingPanel", "EndingPanel2", "EndingPanel3", "EndingPanel4", "EndingPanel5" })
			Add<UIPanel>(Node(panel, uiCam)).alpha = 0f;
		GameObject movePlus = Node("movePlus", uiCam, 0, 0, 0, false);
		GameObject moveArrow = Node("moveArrow", uiCam, 0, 0, 0, false);
		GameObject lockIcon = Node("LockIcon", uiCam, 0, 0, 0, false);
		GameObject finger1 = Node("Finger1", uiCam, -500, 220, 0, false);
		GameObject finger2 = Node("Finger2", uiCam, -400, 220, 0, false);
		GameObject fingerSwipe = Node("Finger_swipe", uiCam, 0, 0, 0, false);
		GameObject damageRed = Node("DamageRed", uiCam, 0, 0, 0, false);
		GameObject topBox = Node("top_box", uiCam, 0, 600);
		GameObject bottomBox = Node("bottom_box", uiCam, 0, -600);
		Node("Fabjorei", Node("Item2D", uiCam), 0, 0, 0, false);

		// The dictionary (UIDict): tabs and one entry per ghost.
		GameObject dictUI = Node("DictUI", uiCam);
		Node("dictTitle", dictUI, 0, 270, 0, false);
		GameObject ghostTab = Node("rightGhostTab", dictUI, 450, 100, 0, false);
		Add<UISprite>(Node("rightGhostBG", ghostTab));
		GameObject entries = Node("DictEntries", ghostTab, -900, 0);
		// Entries run in columns of 12, spaced 250 apart. Each column starts at y 150 and steps
		// down by 25. For dictGhost35, (35-1)/12 = 2 gives x 500, and 34 % 12 = 10 gives y 150 -
		// 250 = -100. These offsets are relative to DictEntries.
		for (int i = 1; i <= 35; i++) Label("dictGhost" + i.ToString("00"), entries, (i - 1) / 12 * 250, 150 - (i - 1) % 12 * 25);
		GameObject mayokeTab = Node("rightMayokeTab", dictUI, 450, -100, 0, false);
		Add<UISprite>(Node("rightMayokeBG", mayokeTab));
		foreach (string name in new[] { "DictDetailUI", "comp", "DictionaryArrow", "GoodsArrow" }) Node(name, dictUI, 0, 0, 0, false);

		// The exchange (UIExchange): items, their "exchanged" marks and confirm views, tabs, message box.
		GameObject exchangeUI = Node("ExchangeUI", uiCam);
		Node("changeTitle", exchangeUI, 0, 270, 0, false);
		GameObject exchangeItem = Node("ExchangeItem", exchangeUI, 0, 0, 0, false);
		string[] items = { "hamaya01", "hamaya02", "hamaya03", "fuda01", "fuda02", "fuda03" };
		exchange.ItemGameObj = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// The column is i % 3, and every item sits at y 50: hamaya02 and fuda02 (i = 1 and 4)
			// both land at x 0.
			exchange.ItemGameObj[i] = Node(items[i], exchangeItem, -250 + i % 3 * 250, 50);
			Add<UISprite>(exchange.ItemGameObj[i]);
			Node("FinishExchange0" + (i + 1), exchange.ItemGameObj[i], 0, 0, 0, false);
			GameObject change = Node("change_" + items[i], exchangeItem, 0, 50, 0, false);
			// Each change_ view gets its own YesButton and NoButton with the same names. Find by
			// name returns the first one it meets, which is change_hamaya01's while all views are
			// hidden.
			Wire(Button("YesButton", change, -100, -100), uiCam, "YesButtonClick");
			Wire(Button("NoButton", change, 100, -100), uiCam, "NoButtonClick");
			// The method name is built from the index: i = 0 gives "hamaya01Click" and i = 4 gives
			// "ofuda02Click", although the item nodes are named "fuda".
			Wire(exchange.ItemGameObj[i], uiCam, (i < 3 ? "hamaya0" : "ofuda0") + (i % 3 + 1) + "Click");
		}
		Add<UISprite>(Node("rightHamayaBG", Node("rightHamayaTab", exchangeUI, 450, 100, 0, false)));
		Add<UISprite>(Node("rightOfudaBG", Node("rightOfudaTab", exchangeUI, 450, -100, 0, false)));
		exchange.MessageExchange = MessageArea("MessageExchange", exchangeUI, -220, false);

		// Settings and help (DialogWindow), shown by its buttons.
		GameObject dialog = Node("DialogWindow", uiCam, 0, 0, 0, false);
		Add<UIPanel>(dialog);
		Add<DialogWindow>(dialog);
		// A direct child of DialogWindow with a screen-sized box, so BlockingWindow treats
		// DialogWindow as the window covering the rest of the UI.
		Backdrop(Node("Backdrop", dialog));
		GameObject setting = Node("Setting", dialog);
		Add<SettingWindow>(setting);
		Label("BGMSwitch", setting, 100, 60);
		Label("SESwitch", setting, 100, 0);
		Label("VIBESwitch", setting, 100, -60);
		Node("Help", dialog);
		Wire(Button("X_button", dialog, 300, 200), dialog, "closeWindow");
		// The switch labels lie under the inactive DialogWindow, so GameObject.Find misses them.
		// GamePlayer.Find then searches from the UI Root in roots. The labels must already exist,
		// and each method is "on" plus the name, such as "onBGMSwitch".
		foreach (string name in new[] { "BGM", "SE", "VIBE" }) Wire(Find(name + "Switch"), setting, "on" + name + "Switch");

		// The review dialog: its button opens the store page.
		GameObject review = Node("ReviewDialog", uiCam, 0, 60);
		OpenURLOnClick openUrl = Add<OpenURLOnClick>(Button("ReviewButton", review, 0, 0));
		openUrl.platform = new[] { RuntimePlatform.Android };
		openUrl.url = new[] { "market://details?id=com.example.ghostroom" };
		openUrl.urlOther = "http://store.example/res/ghostroom";
		openUrl.Kindle = "amzn://apps/android?p=com.example.ghostroom";
		// The dialog the button's component is given is the review node itself.
		openUrl.dialogWindow = review;

		// ---- the controller ----
		Main main = Add<Main>(Node("Controller", null));
		// This lookup needs IMobileController, built above as an active root.
		main.BunnerObj = Find("IMobileController");
		main.mainCamera = mainCamera;
		main.itemCamera = itemCamera;
		main.dictCamera = dictCamera;
		main.exchangeCamera = exchangeCamera;
		main.uiCamera = uiCamera;
		main.CMButton = cmButton;
		main.BaseIF = baseIF;
		main.lvLabel = lvLabel;
		main.pointLabel = pointLabel;
		main.LevelMeter = levelMeter;
		main.ButtonBuyItem = buyButton;
		main.nextPointLabel = nextPointLabel;
		main.maxLvLabel = maxLvLabel;
		main.nextLvObj = nextLv;
		main.UIRoot = uiRoot;
		main.mainLight = mainLight;
		main.top_box = topBox;
		main.bottom_box = bottomBox;
		main.damageRedImage = damageRed;

		ui.characterObj = player;
		ui.audioClip = new AudioClip { name = "audioClip" };
		ui.ghostCountLabel = ghostCount;
		ui.movePlus = movePlus;
		ui.moveArrow = moveArrow;
		ui.LevelUpSign = levelUpSign;
		ui.newGhostObject = newGhost;
		ui.hamayaObject = hamayaBase;
		ui.KasumiObj = kasumi;
		ui.KasumiFace = kasumiFace;
		ui.maincamera = mainCam;
		// Needs the Sounds children built earlier in this method. Find returns null without them.
		ui.excbgm = Find("ExcBgm").audio;
		ui.BaseIF = baseIF;
		ui.messageArea = messageArea;
		ui.LevelMeter = levelMeter;
		ui.BuyButton = buyButton;
		ui.BkPanel = black;
		ui.lockIcon = lockIcon;
		ui.lockOff = lockOff;
		ui.newGhostBadge = newGhostBadge;
		ui.RightBG = rightBG;
		ui.RightBGRed = rightBGRed;
		ui.AdsInter = interAds;
		ui.Finger1 = finger1;
		ui.Finger2 = finger2;
		ui.Finger_swipe = fingerSwipe;
		// Reflection sets the UIMain field with each level's exact name. A name in levels with no
		// public field of that name on UIMain makes GetField return null and SetValue throw.
		foreach (string name in levels) typeof(UIMain).GetField(name).SetValue(ui, lv[name]);

		// The buttons' wiring.
		GameObject controller = main.gameObject;
		Wire(dictButton, controller, "toDictionary");
		Wire(Find("ButtonExchange"), controller, "toExhacge");
		Wire(Find("ButtonRoom"), controller, "toRoom");
		Wire(buyButton, controller, "onBuyButtonClick");
		Wire(Find("ButtonHelp"), dialog, "showHelp");
		Wire(Find("ButtonSetting"), dialog, "showSetting");
		// Targets uiCam, whose components include UIMain, UIExchange and UIDict. Call invokes a
		// matching method on each of them.
		Wire(Find("ButtonItemUse"), uiCam, "showItemUseWindow");
		Wire(Find("ButtonReturn"), uiCam, "playerPosChange");
		Wire(levelUpSign, uiCam, "ShowlevelUpWindow");
		Wire(lockOff, uiCam, "unHold");
		Wire(Find("rightHamayaTab"), uiCam, "setHamayaMode");
		Wire(Find("rightOfudaTab"), uiCam, "setOfudaMode");
	}
}
