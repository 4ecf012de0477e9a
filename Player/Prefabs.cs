// The prefabs and the blank art, registered at the Resources paths the game loads, with the
// components and children its scripts read.
using System.Reflection;
using UnityEngine;

public static partial class GamePlayer
{
	static readonly string[] soundNames = {
		// SoundManager's clips
		"room_door_O", "room_door_C", "refrigerater1_O", "refrigerater1_C", "button64", "sprayer1", "sakura_voice",
		// UIMain.exorcismGhostVoice
		"gyaaaa_d", "2oide", "5ha", "chandler1", "moujya2", "reikan", "scream1", "warai_kodomo", "5ihihi", "are", "aaaa",
		"himei", "himei2", "se_maoudamashii_voice_monster03", "scream_of_a_monster1", "d_uguho", "mamono",
		"devil_groaning3", "bull_monster", "daremoasondekurenai", "kioku", "samurai_shouting2", "3_zon_kizuku"
	};

	static readonly string[] blankArt = {
		"exo_smoke", "exo_comp", "HAMAYA", "HAMAYA_s", "HAMAYA_g",
		"Window/TutoGuide", "Window/SwipeTutoGuide", "Window/SlideTutoGuide"
	};

	static void RegisterPrefabs()
	{
		foreach (string name in soundNames) Host.RegisterResource("Sound/" + name, new AudioClip { name = name });
		foreach (string path in blankArt) Host.CreatePrefab(path);
		foreach (string path in Mayoke.goodsNames) Host.CreatePrefab(path);
		for (int i = 1; i <= 35; i++)
		{
			Host.CreatePrefab("Ghost/ghost" + i.ToString("00"));
			Host.RegisterResource("Window/newGhostWin/dict" + i.ToString("00"), new Texture2D(256, 256) { name = "dict" + i.ToString("00") });
		}
		for (int i = 3; i <= 5; i++) Host.RegisterResource("lightmap/cubemap" + i, new Cubemap { name = "cubemap" + i });
		Add<UITexture>(Host.CreatePrefab("Ghost/surpriseTex/surpriseHand"));
		Add<UITexture>(Host.CreatePrefab("Ghost/surpriseTex/surpriseGel"));

		// A fire: fades in, and once pressed flies to PointLabel; the position tween's end credits it.
		GameObject fire = Host.CreatePrefab("Fire");
		fire.tag = "fire";
		Add<UIWidget>(fire).alpha = 0f;
		BoxCollider fireBox = Add<BoxCollider>(fire);
		fireBox.size = new Vector3(60, 60, 1);
		fireBox.enabled = false;
		Add<Fire>(fire);
		TweenAlpha fireAlpha = Add<TweenAlpha>(fire);
		fireAlpha.from = 0.7f;
		fireAlpha.to = 0f;
		fireAlpha.duration = 0.5f;
		fireAlpha.enabled = false;
		TweenScale fireScale = Add<TweenScale>(fire);
		fireScale.to = new Vector3(0.5f, 0.5f, 0.5f);
		fireScale.duration = 0.5f;
		fireScale.enabled = false;
		TweenPosition firePosition = Add<TweenPosition>(fire);
		firePosition.duration = 0.5f;
		firePosition.eventReceiver = fire;
		firePosition.callWhenFinished = "positionTweenEnded";
		firePosition.enabled = false;

		GameObject sm = Host.CreatePrefab("SoundManager");
		sm.tag = "sound_manager";
		Add<SoundManager>(sm);

		GameObject goods = Host.CreatePrefab("MayokeGoods");
		goods.tag = "mayoke";
		BoxCollider goodsBox = Add<BoxCollider>(goods);
		goodsBox.isTrigger = true;
		goodsBox.size = new Vector3(1f, 3f, 1f);
		Add<Mayoke>(goods);

		ItemWindow("Window/ItemUse");
		ItemWindow("Window/ItemUseConfirm");

		GameObject levelUp = Host.CreatePrefab("Window/LevelUp");
		Add<UIPanel>(levelUp);
		Add<LevelUpWindow>(levelUp);
		Backdrop(Node("Backdrop", levelUp));
		for (int i = 1; i <= 5; i++)
		{
			Add<UISprite>(Node("icon0" + i, levelUp, -200, 150 - i * 50));
			Add<UILabel>(Node("Label0" + i, levelUp, 0, 150 - i * 50));
		}
		Wire(Button("CloseButton", levelUp, 0, -250), levelUp, "closeWindow");

		// The new-ghost window; its close button hides it (DialogWindow.closeWindow) and gives the room back.
		GameObject info = Host.CreatePrefab("Window/newGhostWin/newGhostInfo");
		Add<UIPanel>(info);
		Add<DialogWindow>(info);
		Backdrop(Node("Backdrop", info));
		Add<UILabel>(Node("ghostInfoGhostName", info, 0, 200));
		Add<UILabel>(Node("ghostInfoDesc", info, 0, -150));
		Add<UITexture>(Node("ghostInfoGhostTex", info));
		Wire(Button("X_button", info, 300, 200), info, "closeWindow");

		GameObject cap = Host.CreatePrefab("Window/ScreenCap");
		Add<UIPanel>(cap);
		Backdrop(Node("Backdrop", cap));
		GameObject capTex = Node("ScreenTexture", cap);
		Add<UITexture>(capTex);
		Add<ScreenshotView>(cap).uiTexture = capTex;
		Wire(Button("ShareButton", cap, 0, -250), cap, "socialSend");
		Wire(Button("CloseButton", cap, 300, 250), cap, "closeWindow");

		// The purchase window; its close button calls Main.onPurchaseClose on the scene's Controller.
		GameObject buy = Host.CreatePrefab("Window/UIRoot_Buy");
		Add<UIPanel>(buy);
		ButtonWiring buyClose = Add<ButtonWiring>(Button("CloseButton", buy, 300, 250));
		buyClose.targetName = "Controller";
		buyClose.method = "onPurchaseClose";

		// Bloody hands on the wall, shown one by one, then faded (tag blood).
		GameObject hands = Host.CreatePrefab("effect/Wall_BloodHand");
		hands.transform.position = new Vector3(6f, -1f, 15.9f);
		AppearBloodHand appear = Add<AppearBloodHand>(hands);
		GameObject[] hand = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			hand[i] = Node("Wall_Hand0" + (i + 1), hands, -1.5f + i * 0.6f, 0, 0, false, "blood");
			Add<Renderer>(hand[i]);
		}
		appear.Wall_Hand01 = hand[0];
		appear.Wall_Hand02 = hand[1];
		appear.Wall_Hand03 = hand[2];
		appear.Wall_Hand04 = hand[3];
		appear.Wall_Hand05 = hand[4];
		appear.Wall_Hand06 = hand[5];
		foreach (string path in new[] { "effect/Wall_BloodSplash", "effect/horror_wall_02" })
		{
			GameObject blood = Host.CreatePrefab(path);
			blood.transform.position = new Vector3(-2.9f, -1f, 11f);
			Add<BloodEffect>(blood);
			Add<Renderer>(Node("Blood", blood, 0, 0, 0, true, "blood"));
		}
		GameObject head = Host.CreatePrefab("effect/namakubi_effect");
		head.tag = "namakubi_effect";
		Add<BoxCollider>(head).size = new Vector3(0.5f, 0.5f, 0.5f);

		// The first-appearance cutscenes; story step 315's FirstGhostAction2 only lasts a while.
		Cutscene<FirstGhostAction1>(1, new Vector3(1.7659f, -0.5f, 12.8f), -90f);
		Cutscene<FirstGhostAction10>(10, new Vector3(6.5f, -1f, 11f), 0f);
		Cutscene<FirstGhostAction11>(11, new Vector3(6.5f, -1f, 11f), 0f);
		Cutscene<FirstGhostAction12>(12, new Vector3(6.7f, -1f, 11f), 0f);
		Cutscene<FirstGhostAction13>(13, new Vector3(6.5f, -1.5f, 11f), 0f);
		Cutscene<FirstGhostAction14>(14, new Vector3(9.9f, -1.27f, 10f), 90f);
		Add<DestroyByTime>(Host.CreatePrefab("FirstGhostAction/FirstGhostAction2")).time = 5f;
	}

	// A cutscene prefab: each GameObject field of the script is a child of that name; movieCamera
	// holds a Camera, the Se* children hold their sounds, the ghosts stand where the scene looks.
	static void Cutscene<T>(int id, Vector3 cameraPos, float cameraRotY) where T : MonoBehaviour
	{
		GameObject root = Host.CreatePrefab("FirstGhostAction/FirstGhostAction" + id);
		T script = Add<T>(root);
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType != typeof(GameObject)) continue;
			GameObject child = Node(f.Name, root);
			if (f.Name == "movieCamera")
			{
				child.transform.position = cameraPos;
				child.transform.rotation = Quaternion.Euler(0f, cameraRotY, 0f);
				Add<Camera>(child);
			}
			else if (f.Name.StartsWith("Se"))
			{
				Add<AudioSource>(child).clip = new AudioClip { name = f.Name };
			}
			else
			{
				child.transform.position = cameraPos + Quaternion.Euler(0f, cameraRotY, 0f) * new Vector3(0f, -1f, 2.5f);
			}
			f.SetValue(script, child);
		}
	}

	// The item window (arrow or talisman): ItemUseConfirmWindow with its parts and MessageAreaItem.
	static void ItemWindow(string path)
	{
		GameObject root = Host.CreatePrefab(path);
		Add<UIPanel>(root);
		ItemUseConfirmWindow w = Add<ItemUseConfirmWindow>(root);
		w.backPanel = Backdrop(Node("TextureBack", root));
		Add<UISprite>(w.backPanel);
		w.itemWindow = Node("ItemWindow", root, 0, 60);
		ItemSelectButton hamaya = Add<ItemSelectButton>(Button("ItemHamaya", w.itemWindow, -150, 0));
		hamaya.window = w;
		hamaya.item = 1;
		ItemSelectButton ofuda = Add<ItemSelectButton>(Button("ItemOfuda", w.itemWindow, 150, 0));
		ofuda.window = w;
		ofuda.item = 2;
		w.hamaya01 = Node("itemHamaya01", root, -150, 60, 0, false);
		w.hamaya02 = Node("itemHamaya02", root, -150, 60, 0, false);
		w.hamaya03 = Node("itemHamaya03", root, -150, 60, 0, false);
		w.ofuda01 = Node("itemOfuda01", root, 150, 60, 0, false);
		w.ofuda02 = Node("itemOfuda02", root, 150, 60, 0, false);
		w.ofuda03 = Node("itemOfuda03", root, 150, 60, 0, false);
		w.itemNum = Label("ItemNum", root, 0, 0, false);
		w.WhitePanel = Node("WhitePanel", root, 0, 0, 0, false);
		Add<UIPanel>(w.WhitePanel).alpha = 0f;
		// The front panel lies in front of the window's parts (a smaller z), the message area in front of it.
		w.FrontTapPanel = Backdrop(Node("FrontTapPanel", root, 0, 0, -1, false));
		Wire(Button("UseButton", root, -100, -120), root, "onYesButton");
		Wire(Button("CloseButton", root, 100, -120), root, "closeWindow");
		MessageArea("MessageAreaItem", root, -220).transform.localPosition = new Vector3(0, -220, -2);
	}
}

// NGUI wiring of the item window's two choices: the choice sets selectItem (1 arrow, 2 talisman)
// and calls ItemUseConfirmWindow.selected.
public class ItemSelectButton : MonoBehaviour
{
	public ItemUseConfirmWindow window;
	public int item;

	void OnClick()
	{
		window.selectItem = item;
		window.selected();
	}
}
