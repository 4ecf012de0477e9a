// The start, save and screen jobs (1-6, 19-22 of the jobs list): splash, save, dictionary, exchange,
// back to the room, settings, screenshot and share, purchase window, ads, review reward.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ScreensTests : Play
{
	/// <summary>
	/// The info download's path. A Web built with it answers the game's request for this path with
	/// the given text.
	/// </summary>
	const string Info = "/res/exorcism/infodata.txt";
	/// <summary>
	/// Two entries at appver 1.0.0: ios with dispad 0 and android with dispad 1. The tests below
	/// expect this page to turn ads on.
	/// </summary>
	const string AdsOn = "[{\"os\":\"ios\",\"appver\":\"1.0.0\",\"dispad\":0},{\"os\":\"android\",\"appver\":\"1.0.0\",\"dispad\":1}]";
	/// <summary>
	/// The share text's path, served in the share test so the fetched text can be told apart from
	/// the default one.
	/// </summary>
	const string ShareText = "/res/exorcism/share_android.txt";

	/// <summary>The app is closed and started again: the record comes from the save only.</summary>
	static void Restart()
	{
		// The in-memory record is replaced first, so every value read after the restart can only
		// come from what UserData.Save wrote.
		UserData.instance.data = new UserData.Record();
		GamePlayer.Setup();
		// Reloading Main runs its startup again, and the 0.1 s run lets its first frames finish.
		Host.LoadScene("Main");
		Run(0.1f);
	}

	/// <summary>Frames run until done (downloads end in the background), at most 10 s of real time.</summary>
	static void Until(Func<bool> done)
	{
		// The limit is on real time, not frame time, so a condition that never holds ends the wait
		// after about 10 s and the caller's assert then fails.
		Stopwatch clock = Stopwatch.StartNew();
		// The condition is checked before any frame, so one that already holds returns at once.
		// The 1 ms sleep lets the Web server's task and other downloads run between frames.
		while (!done() && clock.Elapsed.TotalSeconds < 10) { Run(1f / 30f); Thread.Sleep(1); }
	}

	static string Msg(int id) => MessageData.MasterByID(id).text;

	/// <summary>
	/// Reads the MessageLabel child of the named area, the label that MessageController.show
	/// writes.
	/// </summary>
	static string Said(string area) => Obj(area).transform.Find("MessageLabel").GetComponent<UILabel>().text;

	static T On<T>(string name) where T : Component => Obj(name).GetComponent<T>();

	/// <summary>
	/// Visibility of the banner under the id currently held by IMobileBunner.
	/// </summary>
	static bool BannerShown => IMobileSdkAdsUnityPlugin.BannerVisible[IMobileBunner.iMobileBunnerID];

	/// <summary>The share view's socialSend, and what the share sheet (it prints "[share] ...") was handed.</summary>
	static string Share()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so the share sheet's printed line can be found. The finally
		// restores the real console even when the tap or the wait throws.
		Console.SetOut(log);
		try
		{
			Do("tap ShareButton");
			Until(() => log.ToString().Contains("[share] "));
		}
		finally { Console.SetOut(console); }
		string s = log.ToString();
		int i = s.IndexOf("[share] ");
		// 8 is the length of "[share] ". Only the rest of that first line is kept, with a trailing
		// \r trimmed, so "[share] text=Hi url=\r\n" gives "text=Hi url=". The result is null when
		// nothing was printed within the wait.
		return i < 0 ? null : s.Substring(i + 8).Split('\n')[0].TrimEnd();
	}

	[Fact]
	public void SplashIgnoresAnEarlyTapAndTheDictionarySceneLoadsMainOnAClick()
	{
		Host.LoadScene("splash");
		// The tap comes 0.2 s after loading, and the splash scene must still be the loaded one
		// afterwards.
		Do("wait 0.2", "tap Splash", "wait 0.1");
		Assert.Equal("splash", Application.loadedLevelName);
		// A DictionaryMain on an object named Dictionary gives the tap something to hit.
		new GameObject("Dictionary").AddComponent<DictionaryMain>();
		Do("tap Dictionary");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void FirstStartMakesAFreshRecordAndASavedChangeSurvivesARestart()
	{
		Host.LoadScene("Main");
		Run(0.1f);
		Assert.Equal((1, 0, 0), (Data.tutoProgress, Data.level, Data.fire));
		Assert.True(Data.BGMOn && Data.SEOn && Data.VIBEOn);
		// One count for each of the 35 ghosts.
		Assert.Equal(35, Data.ghostCount.Length);
		Data.tutoProgress = 999;
		Data.fire = 70;
		// Without this save, Restart's fresh record would lose both changes.
		UserData.Save();
		Restart();
		Assert.Equal((999, 70), (Data.tutoProgress, Data.fire));
		Assert.Equal("70", Text("PointLabel"));
	}

	[Fact]
	public void BrokenSaveDailyRefillStoreTalismanAndCharmGoodsOwedForTimeAway()
	{
		// A truncated JSON save must fall back to a fresh record rather than keep partly read
		// values.
		PlayerPrefs.SetString("UserData", "{\"tutoProgress\":999,\"fire\":500,");
		Host.LoadScene("Main");
		Run(0.1f);
		Assert.Equal((1, 0, 0), (Data.tutoProgress, Data.level, Data.fire));
		// This time the prefs file itself is corrupted on disk before the restart.
		File.WriteAllText(Path.Combine(dataDir, "playerprefs.json"), "{\"UserData\":\"{");
		Restart();
		Assert.Equal((1, 0, 0), (Data.tutoProgress, Data.level, Data.fire));

		// Both items are owned and the last start was long ago, so the daily refill gives 5 arrows
		// and 3 talismans.
		Room(d => { d.hamaya02 = d.fuda02 = true; d.lastStartupDate = "2000/01/01"; });
		Assert.Equal((5, 3), (Data.hamayaSCount, Data.fudaSCount));
		Assert.False(Data.doubleOfuda);
		// Lowered and saved: a second start on the same day leaves it at 1, so the refill is not
		// given again.
		Data.hamayaSCount = 1;
		UserData.Save();
		// Owning this store product turns doubleOfuda on at the next start.
		StoreInventory.Owned.Add("zenrotro_exorcism_twicefire");
		Restart();
		Assert.Equal((1, 3), (Data.hamayaSCount, Data.fudaSCount));
		Assert.True(Data.doubleOfuda);

		// 50 s away at level 3: 5 goods owed.
		Room(d => { d.level = 3; d.lastInRoomTime = TimeHelper.TickSec() - 50; });
		// The goods are counted by the mayoke tag that the Mayoke goods carry.
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("mayoke").Length);
	}

	[Fact]
	public void DictionaryShowsExactlyTheGhostsMetWithTheirCounts()
	{
		// ghostCount is zero-based: index 0 belongs to ghost 1 and index 2 to ghost 3.
		Room(d => { d.debutGhostIds = new List<int> { 1, 3 }; d.ghostCount[0] = 4; d.ghostCount[2] = 1; });
		Do("tap ButtonDictionary", "wait 2.5");
		Assert.True(On<Camera>("DictCamera").enabled);
		Assert.False(On<Camera>("Main Camera").enabled);
		Assert.True(On<AudioSource>("DictionaryBgm").isPlaying);
		// Labels dictGhost01 to dictGhost35; the "00" format pads 1 to "01".
		string[] entries = Enumerable.Range(1, 35).Select(i => Text("dictGhost" + i.ToString("00"))).ToArray();
		Assert.Equal(GhostData.MasterByID(1).name + " x4", entries[0]);
		Assert.Equal(GhostData.MasterByID(3).name + " x1", entries[2]);
		// All 33 other labels stay blank.
		Assert.Equal(33, entries.Count(e => e == ""));
	}

	[Fact]
	public void ExchangeTradesFireForAnArrowAndSavesIt()
	{
		// With 120 fire, buying hamaya01 leaves 70 after the restart, so it costs 50.
		Room(d => d.fire = 120);
		Do("tap ButtonExchange", "wait 2.5", "tap hamaya01");
		Assert.Equal(Msg(181), Said("MessageExchange"));
		Do("tap MessageExchange");
		Assert.Equal(Msg(191), Said("MessageExchange"));
		Assert.True(Obj("change_hamaya01").activeSelf);
		// The confirmation's Yes is sent as a message through UICamera, as its button would send
		// it.
		Do("send UICamera YesButtonClick");
		Assert.True(Obj("FinishExchange01").activeSelf);
		// The restart proves the trade was saved, not only applied in memory.
		Restart();
		Assert.Equal((70, true, 1), (Data.fire, Data.hamaya01, Data.hamayaSCount));
	}

	[Fact]
	public void ExchangeRefusesAnOwnedItemAndTooLittleFireAndNoCancels()
	{
		Room(d => { d.fire = 600; d.hamaya01 = true; });
		Do("tap ButtonExchange", "wait 2.5", "tap hamaya01", "tap MessageExchange");
		// Message 193 answers the tap on an item already owned.
		Assert.Equal(Msg(193), Said("MessageExchange"));
		Do("tap hamaya02", "tap MessageExchange", "tap MessageExchange");
		// With 600 fire hamaya02 is still refused with message 192, and no confirmation opens.
		Assert.Equal(Msg(192), Said("MessageExchange"));
		Assert.False(Obj("change_hamaya02").activeSelf);
		Do("tap rightOfudaTab", "tap fuda01", "tap MessageExchange", "tap MessageExchange");
		Assert.True(Obj("change_fuda01").activeSelf);
		// No closes the confirmation and brings the item back, and the fire check below shows
		// nothing was spent.
		Do("send UICamera NoButtonClick");
		Assert.True(Obj("fuda01").activeSelf);
		Assert.False(Obj("change_fuda01").activeSelf);
		Assert.Equal((600, false, false), (Data.fire, Data.hamaya02, Data.fuda01));
		// A confirmation left open closes when the tab changes.
		Do("tap MessageExchange", "tap fuda01", "tap MessageExchange", "tap MessageExchange", "tap rightHamayaTab");
		Assert.False(Obj("change_fuda01").activeSelf);
	}

	[Fact]
	public void RoomButtonBringsTheRoomBack()
	{
		Room();
		Do("tap ButtonExchange", "wait 2.5", "tap ButtonRoom", "wait 2.5");
		// Taps that hit no widget go to the room's Controller again.
		Assert.Same(Obj("Controller"), UICamera.fallThrough);
		Assert.True(On<Camera>("Main Camera").enabled);
		Assert.False(On<Camera>("ExchangeCamera").enabled);
		Assert.True(On<AudioSource>("Main Camera").isPlaying);
		Assert.False(On<AudioSource>("ExchangeBgm").isPlaying);
		Assert.Equal(490, On<UIWidget>("LevelMeter").leftAnchor.absolute);
		Assert.True(Obj("ButtonCapture").activeSelf);
	}

	[Fact]
	public void SettingShowsTheSavedSwitchesAndTheRoomWaitsWhileItIsOpen()
	{
		Room(d => { d.SEOn = false; d.debutGhostIds = new List<int> { 1 }; });
		Do("tap ButtonSetting");
		Assert.Equal(("ON", "OFF", "ON"), (Text("BGMSwitch"), Text("SESwitch"), Text("VIBESwitch")));
		// The next ghost is made due. The 2 s that follow, with the window open, must bring no
		// ghost.
		Data.nextGhostCommingTime = TimeHelper.TickSec() - 1;
		Run(2f);
		Assert.Empty(All<Ghost>("ghost"));
		// Within 1.5 s of the window closing, the ghost that was due arrives.
		Do("tap X_button", "wait 1.5");
		Assert.Single(All<Ghost>("ghost"));
		// The open window takes the taps on the ghost behind it; once it is closed, a tap takes a life.
		Do("send UICamera playerPosChange", "send UICamera playerPosChange", "tap ButtonSetting", "tap ghost02", "tap X_button", "tap ghost02");
		Assert.Equal(2, All<Ghost>("ghost")[0].life);
		Do("tap ButtonHelp");
		Assert.True(Obj("Help").activeInHierarchy);
		Assert.False(Obj("Setting").activeSelf);
		// Opening Help from settings keeps room actions paused.
		Assert.False(Main.roomActionFlg);
	}

	[Fact]
	public void MusicSwitchedOffIsMutedAtOnceAndAfterARestart()
	{
		Room();
		Do("tap ButtonSetting", "tap BGMSwitch");
		Assert.Equal("OFF", Text("BGMSwitch"));
		Assert.True(On<AudioSource>("Main Camera").mute);
		Restart();
		Assert.False(Data.BGMOn);
		// After the restart both the room's music and the dictionary's music start muted from the
		// saved switch.
		Assert.True(On<AudioSource>("Main Camera").mute);
		Assert.True(On<AudioSource>("DictionaryBgm").mute);
	}

	[Fact]
	public void ScreenshotIsWrittenShownAndShared()
	{
		using Web web = new Web();
		Room();
		Do("tap ButtonCapture");
		// The UI is hidden while the shot is taken and shown again once the preview is up.
		Assert.Equal(0f, On<UIPanel>("UI Root").alpha);
		Until(() => Obj("ScreenTexture") != null && On<UITexture>("ScreenTexture").width > 0);
		string png = Path.Combine(dataDir, "screenshot.png");
		Assert.True(File.Exists(png));
		Assert.Equal(1f, On<UIPanel>("UI Root").alpha);
		Assert.Equal((600, 338), (On<UITexture>("ScreenTexture").width, On<UITexture>("ScreenTexture").height));
		// The server has no text: the default one is shared.
		Assert.Equal("text=Exorcising ghosts in my room! #ghostroom url= image=" + dataDir + "/screenshot.png (exists)", Share());
		// Closing the preview releases its texture.
		Texture shown = On<UITexture>("ScreenTexture").mainTexture;
		Do("tap CloseButton");
		// == uses UnityEngine.Object's equality, which is true for a destroyed texture, so this
		// checks that it was destroyed.
		Assert.True(shown == null);
	}

	[Fact]
	public void ShareTextIsFetchedAtMostOncePerWait()
	{
		using Web web = new Web(ShareText, "Come and see!");
		Room();
		Do("tap ButtonCapture");
		Until(() => Obj("ScreenCap(Clone)") != null);
		Assert.StartsWith("text=Come and see! ", Share());
		// The page changes, but the next share within the wait still uses the text already
		// fetched.
		web.Pages[ShareText] = "Changed";
		Assert.StartsWith("text=Come and see! ", Share());
		Assert.Single(web.Asked, ShareText);
		// A last fetch 3601 s ago is over an hour old, so the next share downloads the text again.
		PlayerPrefs.SetString("SocialSend.LastDate", DateTime.Now.AddSeconds(-3601).ToString());
		Assert.StartsWith("text=Changed ", Share());
		// Two requests in all: the first share's and this one.
		Assert.Equal(2, web.Asked.Count(p => p == ShareText));
	}

	[Fact]
	public void BuyWindowPausesTheRoomUntilItCloses()
	{
		Room();
		Do("tap ButtonBuyItem");
		Assert.NotNull(GameObject.Find("UIRoot_Buy"));
		// The room's UI is hidden and room actions paused while the window is open.
		Assert.False(Obj("UI Root").activeSelf);
		Assert.False(Main.roomActionFlg);
		Do("tap CloseButton", "wait 0.1");
		Assert.Null(GameObject.Find("UIRoot_Buy"));
		Assert.True(Obj("UI Root").activeSelf);
		Assert.True(Main.roomActionFlg);
	}

	[Fact]
	public void AdsOnShowTheBannerInTheRoomAndTheCMButtonBringsTheNextGhostSooner()
	{
		using Web web = new Web(Info, AdsOn);
		Room();
		// Waits until the banner has been given an id, which needs the info download to finish.
		Until(() => IMobileBunner.iMobileBunnerID > 0);
		Do("wait 1.1");
		Assert.Equal(1, IMobileBunner.iMobileBunnerID);
		Assert.True(BannerShown);
		Assert.Contains("YOUR_BANNER_SPOT_ID_ANDROID", IMobileSdkAdsUnityPlugin.Started);
		long next = Data.nextGhostCommingTime;
		Do("tap ButtonCM");
		// ButtonCM moves the next ghost 10 s earlier: a due time of 1000 becomes 990.
		Assert.Equal(next - 10, Data.nextGhostCommingTime);
		Assert.Contains("YOUR_SPOT_ID_ANDROID", IMobileSdkAdsUnityPlugin.Shown);
		Do("pause", "resume");
		Assert.Equal(1, GoodAdHelper.Shown);
		Do("tap ButtonDictionary", "wait 2.5");
		// The banner hides on the dictionary screen.
		Assert.False(BannerShown);
	}

	[Fact]
	public void AdsStayOffForAnotherVersionAndForPayers()
	{
		using Web web = new Web(Info, "[{\"os\":\"android\",\"appver\":\"0.9.0\",\"dispad\":1}]");
		Room();
		Until(() => IMobileBunner.iMobileBunnerID > 0);
		Do("wait 1.1", "pause", "resume");
		Assert.Equal(0, Main.AppInfo.dispad);
		Assert.False(Obj("ButtonCM").activeSelf);
		Assert.Equal(0, GoodAdHelper.Shown);

		// Ads come on by version, but a player who has bought fire sees neither the CM button nor
		// the ad, though the banner is still set up.
		web.Pages[Info] = AdsOn;
		Room(d => d.purchaseFire1 = 1);
		Until(() => Main.AppInfo.dispad == 1);
		Do("wait 1.1", "pause", "resume");
		Assert.Equal(1, IMobileSdkAdsUnityPlugin.LastBannerId);
		Assert.False(Obj("ButtonCM").activeSelf);
		Assert.Equal(0, GoodAdHelper.Shown);
	}

	[Fact]
	public void AReviewWithAdsOnGivesOneFreeTalisman()
	{
		using Web web = new Web(Info, AdsOn);
		Room();
		Until(() => Main.AppInfo.dispad == 1);
		Do("tap ReviewButton");
		// The review tap closes the dialog at once; the reward message follows the pause and
		// resume.
		Assert.False(Obj("ReviewDialog").activeSelf);
		Do("pause", "resume");
		Assert.Equal(Msg(216), Said("MessageAreaItem"));
		Restart();
		Assert.True(Data.appReview);
		// The saved appReview means no reward message after the restart.
		Assert.Null(Obj("MessageAreaItem"));
	}

	[Fact]
	public void AReviewWithAdsOffIsNotRecordedAndARecordedOneIsGivenAtTheNextStart()
	{
		using Web web = new Web();
		Room();
		Do("tap ReviewButton");
		// With ads off the review is not recorded.
		Assert.False(Data.appReview);
		// A record saved with appReview set gets the talisman reward at the next start.
		Room(d => d.appReview = true);
		Assert.Equal(Msg(216), Said("MessageAreaItem"));
		Assert.True(Data.appReviewOfuda);
	}
}

/// <summary>
/// A web server on 127.0.0.1 (path → text, else 404; Asked lists the paths requested) that the
/// game's downloads reach as their proxy while it runs. HttpClient reads its default proxy once,
/// at its first request, so the route is set when the tests load; with no Web running it leads to
/// the system's proxy.
/// </summary>
public sealed class Web : IDisposable
{
	/// <summary>
	/// Keyed by the request's absolute path.
	/// </summary>
	public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
	/// <summary>
	/// Concurrent because the server task adds to it while the test thread reads it.
	/// </summary>
	public readonly ConcurrentQueue<string> Asked = new ConcurrentQueue<string>();
	/// <summary>
	/// Port 0 lets the system pick a free port, which the constructor reads back.
	/// </summary>
	readonly TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
	/// <summary>
	/// One static route for all instances: null while no Web runs.
	/// </summary>
	static Uri proxy;

	[ModuleInitializer]
	internal static void RouteDownloads() => HttpClient.DefaultProxy = new Route(HttpClient.DefaultProxy);

	sealed class Route : IWebProxy
	{
		readonly IWebProxy system;
		public Route(IWebProxy system) { this.system = system; }
		public ICredentials Credentials { get; set; }
		/// <summary>
		/// While a Web runs every request goes to it; otherwise the system's proxy decides.
		/// </summary>
		public Uri GetProxy(Uri uri) => proxy ?? system.GetProxy(uri);
		/// <summary>
		/// Nothing bypasses the route while a Web runs.
		/// </summary>
		public bool IsBypassed(Uri uri) => proxy == null && system.IsBypassed(uri);
	}

	public Web(string path = null, string text = null)
	{
		if (path != null) Pages[path] = text;
		tcp.Start();
		// A second Web would take over this single route, and disposing either one clears it.
		proxy = new Uri("http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port);
		// Serving runs on a pool thread, so the constructor returns at once.
		Task.Run(Serve);
	}

	async Task Serve()
	{
		try
		{
			while (true)
			{
				using TcpClient client = await tcp.AcceptTcpClientAsync();
				NetworkStream s = client.GetStream();
				StreamReader r = new StreamReader(s);
				// A proxy request line carries the absolute target, and AbsolutePath keeps only
				// its path, so a target ending in /a/b.txt?q gives "/a/b.txt".
				string path = new Uri(r.ReadLine().Split(' ')[1]).AbsolutePath;
				// The headers are skipped up to the blank line; a request body is not read.
				while (!string.IsNullOrEmpty(r.ReadLine())) { }
				Asked.Enqueue(path);
				bool found = Pages.TryGetValue(path, out string text);
				byte[] body = Encoding.UTF8.GetBytes(found ? text : "");
				// Content-Length counts the UTF-8 bytes, so non-ASCII text gets the right length
				// ("é" counts 2). The connection closes after each reply.
				s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
				s.Write(body);
			}
		}
		catch (Exception) { } // stopped
	}

	public void Dispose()
	{
		// Cleared first, so requests made from here on fall back to the system's proxy.
		proxy = null;
		// Stopping makes the pending accept throw, and Serve ends through its catch.
		tcp.Stop();
	}
}
