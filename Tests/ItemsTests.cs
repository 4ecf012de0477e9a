// The room's phenomena, items (arrow, talisman), movement and props, and the helper components
// (PR banner, ambient, debug overlays, conversion tracking).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ItemsTests : Play
{
	// What the game asked of the device (open a link, play a clip, vibrate) while act ran.
	static string Printed(Action act)
	{
		TextWriter was = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try { act(); }
		finally { Console.SetOut(was); }
		return said.ToString();
	}

	// The item button (arrow or talisman) of the item window.
	static void Use(string item) => Do("tap ButtonItemUse", "tap " + item);

	static string ItemMessage => GameObjectUtil.getGameObject(Obj("MessageAreaItem"), "MessageLabel").GetComponent<UILabel>().text;

	static bool Playing(string name) => Obj(name).audio.isPlaying;

	static long Now => TimeHelper.TickSec();

	static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

	[Fact]
	public void APhenomenonFiresInTheRoomFromLevelTwo()
	{
		Room(d => d.level = 2);
		Run(10.1f);
		Assert.True(Playing("SePhenomenon"));
		Assert.InRange(Main.nextPhenomenonTime, 30f, 179f);
		// Level 2 rolls one of three: the light flickers, bloody hands appear or the furniture moves.
		int id = Main.phenomenonId;
		Assert.InRange(id, 0, 2);
		Assert.True(id == 0 ? Obj("mainLight").light.intensity != 1.04f : id == 1 ? Obj("Wall_BloodHand(Clone)") != null : Playing("SePolter"));
	}

	[Fact]
	public void NoPhenomenonBelowLevelTwoNorBeforeTheWait()
	{
		Room();
		Run(10.1f);
		Assert.False(Playing("SePhenomenon"));
		Data.level = 2;
		Main.phenomenonTime = 0f;
		Main.nextPhenomenonTime = 15f;
		Run(10f);
		Assert.False(Playing("SePhenomenon"));
		Run(10f);
		Assert.True(Playing("SePhenomenon"));
	}

	[Fact]
	public void TheArrowFliesAtTheNearestGhost()
	{
		Room(d => { d.level = 2; d.debutGhostIds.Add(3); d.hamaya03 = true; d.fire = 100; d.nextGhostCommingTime = Now - 61; });
		Vector3 me = Obj("Player").transform.position;
		GameObject[] ghosts = GameObject.FindGameObjectsWithTag("ghost");
		Assert.Equal(2, ghosts.Length);
		GameObject nearest = ghosts.OrderBy(g => (g.transform.position - me).magnitude).First();
		Use("ItemHamaya");
		Run(0.1f);
		Transform bow = Obj("HamayaBase").transform;
		Assert.Equal("HAMAYA_g(Clone)", bow.GetChild(0).name);
		Assert.True(Dot(bow.forward, (nearest.transform.position - bow.position).normalized) > 0.999f);
		Assert.True(Main.hamayaUse);
		Assert.Null(Obj("ItemUse(Clone)"));
		Assert.Equal(100, Data.fire);
	}

	[Fact]
	public void TheArrowIsRefusedOrPaidByRule()
	{
		Room(d => { d.fire = 90; d.hamaya02 = true; d.hamayaSCount = 1; });
		// No ghost: refused.
		Use("ItemHamaya");
		Assert.Equal("Message 215", ItemMessage);
		Do("tap MessageAreaItem");
		Assert.Null(Obj("ItemUse(Clone)"));
		Assert.True(Main.roomActionFlg);

		Data.nextGhostCommingTime = Now - 1;
		Run(1.1f);
		// A ghost came: the silver arrow's count is used, then a second is refused while it flies.
		Use("ItemHamaya");
		Assert.Equal(0, Data.hamayaSCount);
		Assert.Equal("HAMAYA_s(Clone)", Obj("HamayaBase").transform.GetChild(0).name);
		Use("ItemHamaya");
		Assert.Equal("Message 214", ItemMessage);
		Do("tap MessageAreaItem");

		// The arrow has landed; with no count left it costs 50 fire, and too little fire is refused.
		Main.hamayaUse = false;
		Use("ItemHamaya");
		Assert.Equal("Message 194", ItemMessage);
		Do("tap UseButton");
		Run(0.1f);
		Assert.Equal(40, Data.fire);
		Assert.True(Main.hamayaUse);

		Main.hamayaUse = false;
		Use("ItemHamaya");
		Do("tap UseButton");
		Assert.Equal("Message 192", ItemMessage);
		Assert.Equal(40, Data.fire);
		Do("tap MessageAreaItem");
		Assert.Null(Obj("ItemUse(Clone)"));
	}

	[Fact]
	public void TheTalismanWorksOnEveryGhost()
	{
		// Seed 2 rolls effect 1.
		GamePlayer.Setup(2);
		Room(d => { d.fudaSCount = 1; d.nextGhostCommingTime = Now - 1; });
		Use("ItemOfuda");
		Assert.Equal(0, Data.fudaSCount);
		Assert.Equal("Message 196", ItemMessage);
		string said = Printed(() => { Do("tap MessageAreaItem"); Run(1.6f); });
		// One of the five effects, rolled: a timed one lasts 5 or 10 min, the charm goods one has none.
		Assert.InRange(Main.ofudaId, 1, 5);
		if (Main.ofudaId == 3) Assert.Equal(40, Main.mayokeCount);
		else Assert.InRange(Main.ofudaEndTime - Now, 299, 600);
		Assert.Contains("Ghost ofudaEffect", said);
		// Kasumi's messages about the effect are read, one tap each, then the window closes.
		List<string> read = new List<string>();
		for (int i = 0; i < 5 && Obj("ItemUse(Clone)") != null; i++)
		{
			Run(1.6f);
			read.Add(ItemMessage);
			Do("tap MessageAreaItem");
		}
		Assert.Null(Obj("ItemUse(Clone)"));
		Assert.Equal(read.Distinct(), read);
		Assert.True(Main.roomActionFlg);
	}

	[Fact]
	public void TheTalismanIsRefusedWhileOneWorksAndItsEndResetsTheRoom()
	{
		Room();
		Main.ofudaId = 2;
		Main.fireNumFactor = 2;
		Main.ghostCommingInterval = 20;
		Main.ofudaEndTime = Now + 600;
		// Charm goods owed (time away) spawn without using the timed talisman up.
		Main.mayokeCount = 2;
		Run(0.1f);
		Assert.Equal(2, Main.ofudaId);
		Use("ItemOfuda");
		Assert.Equal("Message 213", ItemMessage);
		Do("tap MessageAreaItem");
		Assert.Null(Obj("ItemUse(Clone)"));

		// The talisman's time runs out.
		Main.ofudaEndTime = Now - 1;
		Run(0.2f);
		Assert.Equal(60, Main.ghostCommingInterval);
		Assert.Equal(1, Main.fireNumFactor);
		Assert.Equal("Message 212", Text("MessageLabel"));
	}

	[Fact]
	public void DragMovesAndTurnsLockOnHoldsAndStartPointsCycle()
	{
		Room(d => { d.level = 0; d.debutGhostIds = new List<int> { 2 }; d.nextGhostCommingTime = Now - 1; });
		Transform me = Obj("Player").transform;
		Vector3 start = me.position, ahead = me.forward;
		Do("drag 0 100 1");
		Assert.True(Dot(me.position - start, ahead) > 0.5f);
		float yaw = me.eulerAngles.y;
		Do("drag 100 0 1");
		Assert.InRange(me.eulerAngles.y - yaw, 5f, 15f);

		// From start point 2, locked on ghost 2, a sideways drag still leaves the player facing it.
		Do("send UICamera playerPosChange", "send UICamera playerPosChange", "tap ghost02", "drag 300 0 1");
		Run(0.5f);
		Vector3 toGhost = Obj("ghost02").transform.position - me.position;
		toGhost.y = 0;
		Assert.True(Obj("LockOff").activeSelf && Obj("LockIcon").activeSelf);
		Assert.True(Dot(me.forward, toGhost.normalized) > 0.99f);
		Do("send UICamera unHold");
		Assert.False(Obj("LockOff").activeSelf);

		// Three more changes make five: back at the first start point.
		Do("send UICamera playerPosChange", "send UICamera playerPosChange", "send UICamera playerPosChange");
		Assert.Equal(start, me.position);
	}

	[Fact]
	public void RoomPropsAnswerATap()
	{
		Room();
		// From start point 1: the photo frame cycles and resets after 10 s; the poster opens the store.
		Do("send UICamera playerPosChange", "tap photo_frame", "tap photo_frame");
		Assert.True(Obj("photo03").activeSelf);
		Assert.False(Obj("photo01").activeSelf);
		Assert.Contains("http://store.example/res/ourkillgame/store", Printed(() => Do("tap openurl")));
		Run(10.5f);
		Assert.True(Obj("photo01").activeSelf);
		Assert.False(Obj("photo03").activeSelf);

		// From point 3: the door opens and closes, the radio plays for 5 s.
		Do("send UICamera playerPosChange", "send UICamera playerPosChange", "tap door_room", "tap radio");
		Transform door = Obj("door_room").transform;
		Run(1f);
		Assert.InRange(door.eulerAngles.y, 20f, 40f);
		Assert.True(Playing("radio"));
		Run(4.5f);
		Assert.False(Playing("radio"));
		Run(5f);
		Assert.True(door.forward.z > 0.999f);
		Assert.True(door.GetComponent<BoxCollider>().enabled);

		// From point 4: the trashbag, the refrigerator (its own sound) and the door frame.
		Do("send UICamera playerPosChange", "tap trashbag", "tap refrigerator", "tap doorFrame_1");
		Assert.True(Playing("trashbag"));
		Assert.True(Playing("doorFrame_1"));
		Assert.Equal("refrigerater1_O", Obj("refrigerator").audio.clip.name);
	}

	// A PNG's signature and header: enough for the image's size.
	static byte[] Png(int width, int height)
	{
		byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 0, 0, 0, 0, 0 };
		png[18] = (byte)(width >> 8); png[19] = (byte)width;
		png[22] = (byte)(height >> 8); png[23] = (byte)height;
		return png;
	}

	[Fact]
	public void ThePRBannerShowsItsImageAndOpensItsLink()
	{
		Directory.CreateDirectory(dataDir);
		string data = Path.Combine(dataDir, "pr.txt"), image = Path.Combine(dataDir, "pr.png");
		File.WriteAllText(data, "IPhonePlayer{http://pr.example/ios}Android{http://pr.example/android}");
		File.WriteAllBytes(image, Png(568, 100));
		// The banner's objects as a scene would hold them: inspector fields set before Awake.
		GameObject banner = new GameObject("PRBanner");
		banner.SetActive(false);
		GUITexture shown = banner.AddComponent<GUITexture>();
		shown.enabled = false;
		banner.AddComponent<PRTexture>();
		GUITexture back = new GameObject("PRBack").AddComponent<GUITexture>();
		back.enabled = false;
		LoadPR load = banner.AddComponent<LoadPR>();
		load.target = shown;
		load.blackback = back;
		load.DataURL = new Uri(data).AbsoluteUri;
		load.ImageURL = new Uri(image).AbsoluteUri;
		banner.SetActive(true);
		// The downloads run in the background: frames pass until the banner shows (10 s at most).
		for (DateTime end = DateTime.Now.AddSeconds(10); !shown.enabled && DateTime.Now < end; Thread.Sleep(10)) Run(1f / 30f);
		Assert.True(back.enabled);
		Assert.Equal(568, shown.texture.width);
		Assert.Equal(2f, banner.transform.localScale.y);
		Assert.Contains("http://pr.example/android", Printed(() => banner.SendMessage("OnMouseUpAsButton")));
	}

	[Fact]
	public void AmbientAndHelperComponentsDoTheirPart()
	{
		// The trashbag and PlaySoundOnClick are played in the room (RoomPropsAnswerATap).
		GameObject go = new GameObject("Ambient");
		go.SetActive(false);
		AudioSource loop = go.AddComponent<AudioSource>();
		go.AddComponent<SoundRandomLoop>().Span = new Vector2(1f, 2f);
		Skybox sky = go.AddComponent<Skybox>();
		sky.enabled = false;
		go.AddComponent<SkyboxOnTimer>().time = 1f;
		GUIText text = go.AddComponent<GUIText>();
		go.AddComponent<guiTextSizeFixer>().size = 0.05f;
		GUITexture pic = go.AddComponent<GUITexture>();
		pic.texture = new Texture2D(100, 50);
		guiTextureSizeFixer fixer = go.AddComponent<guiTextureSizeFixer>();
		fixer.size = 0.25f;
		fixer.anchorX = guiTextureSizeFixer.ANCHOR_X.CENTER;
		fixer.anchorY = guiTextureSizeFixer.ANCHOR_Y.CENTER;
		go.AddComponent<OnClickSound>().clip = new AudioClip { name = "click" };
		GameObject brief = new GameObject("Brief");
		brief.AddComponent<DestroyByTime>().time = 1f;
		go.SetActive(true);

		Run(0.5f);
		Assert.False(loop.isPlaying);
		Assert.False(sky.enabled);
		Assert.Equal(32, text.fontSize);
		Assert.Equal(new Rect(-160f, -80f, 320f, 160f), pic.pixelInset);
		// A second click within 2 s is silent.
		string said = Printed(() => { go.SendMessage("OnClick"); go.SendMessage("OnClick"); Run(2.1f); go.SendMessage("OnMouseUpAsButton"); });
		Assert.Equal(2, said.Split("play click").Length - 1);
		Assert.True(loop.isPlaying);
		Assert.True(sky.enabled);
		Assert.True(brief == null);
	}

	[Fact]
	public void DebugOverlaysShowFramesAndSetTheTimeScale()
	{
		GameObject go = new GameObject("Debug");
		go.AddComponent<DebugWindow>();
		Run(61.1f);
		Assert.Contains(Host.Labels, l => l.StartsWith("FPS: 30, Avg: 30, Max: 30, Min: 30") && l.EndsWith("Time: 61"));
		AudioSource music = go.AddComponent<AudioSource>();
		go.AddComponent<EndingDebug>();
		Host.Slider = 4f;
		Run(1f / 30f);
		Assert.Equal(4f, Time.timeScale);
		Assert.Equal(4f, music.pitch);
	}

	[Fact]
	public void ConversionGoesToTheAndroidPlugin()
	{
		ZucksMeasurePlugin.setConversionWithcode("conv01", "secret01");
		Assert.Equal(new[] { "conv01", "secret01" }, Assert.Single(ZucksMeasurePluginAndroid.Conversions));
	}
}
