// The room (jobs 7-12 and 14): the story and tutorial, ghost arrivals, exorcism, fires, level-up,
// charm goods and the player's life, played through taps, button messages and frames.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : Play
{
	static long Now => TimeHelper.TickSec();

	static string Msg(int id) => MessageData.MasterByID(id).text;

	// Start point 2 of UIMain.playerPosChange, 3 units from ghost 2 and facing it.
	static readonly string[] toPoint2 = { "send UICamera playerPosChange", "send UICamera playerPosChange" };

	// The room with ghost 2 debuting at once (level 1, only ghost 1 met), 8.3 units from the player.
	static Ghost GhostTwo()
	{
		long now = Now;
		Room(d => { d.debutGhostIds = new List<int> { 1 }; d.nextGhostCommingTime = now - 1; });
		return Obj("ghost02").GetComponent<Ghost>();
	}

	// Job 7: the whole tutorial from a fresh start, by taps (m = taps on the message area) and waits.
	[Fact]
	public void TutorialPlaysFromAFreshStartToTheRoomAndThenGhostsCome()
	{
		Host.LoadScene("Main");
		Run(0.1f);
		Assert.Equal(Msg(1), Text("MessageLabel"));
		string[] session = {
			"wait 4.7", "m5", "wait 3.2", "m5", "wait 2.2", "m2", "wait 0.2", "m3", "wait 2.2", "m3", "wait 0.2",
			"m2", "wait 3.2", "m4", "wait 0.2", "m2", "wait 2.4", "m5", "wait 0.5", "drag 0 0 6", "wait 13", "m2",
			"wait 0.2", "tap ghost01", "tap ghost01", "tap ghost01", "wait 1", "tap X_button",
			"wait 0.5", "m7", "wait 1.5", "tap Fire(Clone)", "wait 1", "tap Fire(Clone)", "wait 1", "tap Fire(Clone)",
			"wait 3", "m5", "wait 0.2", "m10", "wait 0.2", "m2", "wait 2.2", "m2", "wait 0.2", "m2", "wait 2.2", "m1",
			"wait 0.2", "drag 0 150 2", "drag 0 -150 2", "wait 6.5", "m6", "wait 0.2" };
		foreach (string line in session)
		{
			if (line[0] != 'm') Do(line);
			else for (int i = int.Parse(line.Substring(1)); i > 0; i--) Do("tap MessageArea");
		}
		Assert.Equal(999, Data.tutoProgress);
		Assert.Equal(30, Data.fire);
		Assert.Equal(new List<int> { 1 }, Data.debutGhostIds);
		Assert.True(Obj("BaseIF").activeInHierarchy);
		Assert.False(Obj("MessageArea").activeInHierarchy);
		UserData.Load();
		Assert.Equal(999, Data.tutoProgress);

		Data.nextGhostCommingTime = Now - 1;
		Run(1.1f);
		Assert.Single(All<Ghost>("ghost"));
		Assert.Equal(1, Data.inRoomGhostCount);
	}

	// Job 7's rules: a tap during a timed step does not move it on (cannottext); level 1's story
	// (301-316) opens when its LevelUp window closes; the talisman's end message (851-852); the
	// ending (501-630) at level 35 goes back to "splash".
	[Fact]
	public void StoriesOpenByLevelTimedStepsIgnoreTapsTheTalismanEndsAndTheEndingGoesToSplash()
	{
		Room(d => { d.level = 0; d.fire = 100; });
		Assert.False(Obj("MessageArea").activeSelf);
		Do("send UICamera ShowlevelUpWindow", "send LevelUp(Clone) closeWindow", "wait 0.1");
		Assert.Equal(301, Data.tutoProgress);
		Assert.Equal(Msg(78), Text("MessageLabel"));
		for (int i = 0; i < 4; i++) Do("tap MessageArea");
		Assert.Equal(306, Data.tutoProgress);
		Do("tap MessageArea");
		Assert.Equal(306, Data.tutoProgress);
		Do("wait 2.1");
		Assert.Equal(307, Data.tutoProgress);
		Do("tap MessageArea", "tap MessageArea", "tap MessageArea", "tap MessageArea", "wait 3.1",
			"tap MessageArea", "tap MessageArea", "tap MessageArea");
		Assert.Equal(316, Data.tutoProgress);
		Assert.False(Main.roomActionFlg);
		Do("wait 5.2");
		Assert.Equal(999, Data.tutoProgress);
		Assert.True(Main.roomActionFlg);

		Main.ofudaId = 3;
		Main.ofudaEndTime = Now - 1;
		Run(0.1f);
		Assert.Equal(851, Data.tutoProgress);
		Assert.Equal(Msg(212), Text("MessageLabel"));
		Do("tap MessageArea");
		Assert.Equal(999, Data.tutoProgress);
		Assert.False(Obj("MessageArea").activeSelf);

		Data.level = 34;
		Data.fire = UserData.instance.needLevelUpPoint(35);
		Do("send UICamera ShowlevelUpWindow", "send LevelUp(Clone) closeWindow", "wait 0.1");
		Assert.Equal(501, Data.tutoProgress);
		for (int i = 0; i < 400 && Application.loadedLevelName == "Main"; i++) Do("tap MessageArea", "wait 1");
		Assert.Equal("splash", Application.loadedLevelName);
		UserData.Load();
		Assert.Equal(999, Data.tutoProgress);
		Assert.Contains(36, Data.debutGhostIds);
	}

	// Job 8: when the next arrival is past, Main.Update brings a ghost, up to getMaxGhost; the label
	// counts down to it, then shows count/max.
	[Fact]
	public void AGhostArrivesWhenItsTimeIsPastUpToTheRoomsLimit()
	{
		Room();
		Run(1.1f);
		Assert.Empty(All<Ghost>("ghost"));
		Assert.InRange(int.Parse(Text("InRoomGhost")), 595, 600);
		long due = Now - 1;
		Data.nextGhostCommingTime = due;
		Run(1.1f);
		Assert.Single(All<Ghost>("ghost"));
		Assert.Equal(1, Data.inRoomGhostCount);
		Assert.Equal(due + 60, Data.nextGhostCommingTime);
		Assert.Equal("1/1", Text("InRoomGhost"));
		Data.nextGhostCommingTime = Now - 1;
		Run(2.1f);
		Assert.Single(All<Ghost>("ghost"));
		Assert.Equal(1, Data.inRoomGhostCount);
	}

	// Job 8's rules: arrivals missed while away are caught up at start, capped at getMaxGhost (3 at
	// level 9); only one never-seen ghost debuts; ghost 10's first-appearance cutscene pauses the room
	// and gives control back.
	[Fact]
	public void MissedArrivalsAreCaughtUpToTheCapWithOneDebutAndItsCutscene()
	{
		long due = Now - 300;
		Room(d => { d.level = 9; d.debutGhostIds = Enumerable.Range(1, 9).ToList(); d.nextGhostCommingTime = due; });
		Ghost[] ghosts = All<Ghost>("ghost");
		Assert.Equal(3, ghosts.Length);
		Assert.Equal(3, Data.inRoomGhostCount);
		Assert.Equal(due + 180, Data.nextGhostCommingTime);
		Assert.Equal(new[] { 10 }, ghosts.Where(g => g.newGhost).Select(g => g.ghostId));
		Assert.NotNull(Obj("FirstGhostAction10(Clone)"));
		Assert.False(Main.roomActionFlg);
		Run(14f);
		Assert.Null(Obj("FirstGhostAction10(Clone)"));
		Assert.True(Main.roomActionFlg);
		Assert.True(Obj("Main Camera").activeInHierarchy);
		Assert.Equal(3, All<Ghost>("ghost").Length);
	}

	// Job 9: a tap from 8 units or more does nothing; each tap in reach takes a life; at 0 the ghost
	// is exorcised: fires by heart, ghostCount and debut recorded, next arrival restarted, count down,
	// and the ghost leaves, freeing its slot.
	[Fact]
	public void TappingAGhostInReachExorcisesItAtZeroLife()
	{
		long now = Now;
		Ghost ghost = GhostTwo();
		Do("tap ghost02");
		Assert.Equal(3, ghost.life);
		Do(toPoint2);
		Do("tap ghost02");
		Assert.Equal(2, ghost.life);
		Do("tap ghost02", "tap ghost02");
		Assert.Equal(3, All<Fire>("fire").Length);
		// Each fire fades in after its own random delay.
		Run(0.3f);
		Assert.True(All<UIWidget>("fire").Select(w => w.alpha).Distinct().Count() > 1);
		Assert.Equal(1, Data.ghostCount[1]);
		Assert.Contains(2, Data.debutGhostIds);
		Assert.InRange(Data.nextGhostCommingTime, now + 60, Now + 60);
		Assert.Equal(0, Data.inRoomGhostCount);
		Assert.NotNull(Obj("newGhostInfo"));
		Run(1.1f);
		Assert.Null(Obj("ghost02"));
		Assert.True(InRoomGhost.inRoomGhostList[0].ghostObj == null);
		UserData.Load();
		Assert.Equal(1, Data.ghostCount[1]);
	}

	// Job 10: a tapped fire flies to PointLabel and its tween's end credits 10 fire once, saved; a
	// drag that begins on a fire collects the fires it passes over, one on the room none.
	[Fact]
	public void ATappedFireFliesToThePointLabelAndGivesTenFireOnce()
	{
		GhostTwo();
		Do(toPoint2);
		Do("tap ghost02", "tap ghost02", "tap ghost02", "tap X_button", "wait 1.5", "drag 0 150 1");
		Do("tap Fire(Clone)");
		Assert.Equal(0, Data.fire);
		Run(2f);
		Assert.Equal(10, Data.fire);
		Assert.Equal("10", Text("PointLabel"));
		UserData.Load();
		Assert.Equal(10, Data.fire);

		Fire[] rest = All<Fire>("fire").Where(f => !f.scoreCounted).ToArray();
		for (int i = 0; i < 2; i++) rest[i].transform.localPosition = new Vector3(-200 + i * 200, 0, 0);
		Do("drag 300 0 1 Fire(Clone)", "wait 1");
		UserData.Load();
		Assert.Equal(30, Data.fire);
	}

	// Job 11: the sign shows once fire covers the next level; ShowlevelUpWindow pays, raises the
	// level and opens the LevelUp window; closing it opens level 2's story (661-663).
	[Fact]
	public void LevelUpPaysOpensTheWindowAndItsCloseOpensTheLevelsStory()
	{
		Room(d => d.fire = 190);
		Assert.False(Obj("LevelUpsign").activeSelf);
		Data.fire = 250;
		Run(0.1f);
		Assert.True(Obj("LevelUpsign").activeSelf);
		Do("tap LevelUpsign");
		Assert.Equal(2, Data.level);
		Assert.Equal(50, Data.fire);
		Assert.False(Obj("LevelUpsign").activeSelf);
		Transform window = Obj("LevelUp(Clone)").transform;
		Assert.True(window.Find("icon02").gameObject.activeSelf);
		Assert.False(window.Find("icon03").gameObject.activeSelf);
		Do("tap CloseButton", "wait 0.1");
		Assert.Null(Obj("LevelUp(Clone)"));
		Assert.Equal(661, Data.tutoProgress);
		Assert.Equal(Msg(228), Text("MessageLabel"));
		Do("tap MessageArea", "tap MessageArea");
		Assert.Equal(999, Data.tutoProgress);
		Assert.True(Main.roomActionFlg);
		UserData.Load();
		Assert.Equal(2, Data.level);
	}

	// Job 12: goods owed for 200 s away spawn, capped at level + 6; a tap on one or walking into one
	// gives goodsId + 1 fires (the walk: CharacterController.Move into its trigger); a tapped head 2.
	[Fact]
	public void CharmGoodsSpawnCappedAndGiveFiresByTapOrByWalkingIntoThem()
	{
		long now = Now;
		Room(d => { d.level = 9; d.lastInRoomTime = now - 200; });
		Mayoke[] goods = All<Mayoke>("mayoke");
		Assert.Equal(15, goods.Length);
		Mayoke tapped = Obj("MayokeGoods(Clone)").GetComponent<Mayoke>();
		Transform player = Obj("Player").transform;
		player.position = tapped.transform.position + new Vector3(0f, 1.6f, -3f);
		player.rotation = Quaternion.identity;
		Do("tap MayokeGoods(Clone)");
		Assert.Equal(tapped.goodsId + 1, All<Fire>("fire").Length);
		Assert.Equal(14, All<Mayoke>("mayoke").Length);

		Mayoke walked = goods.First(g => g != tapped && g.goodsId == 1);
		player.position = walked.transform.position + new Vector3(0f, 1.6f, -2f);
		int fires = All<Fire>("fire").Length;
		Do("drag 0 150 1");
		Assert.Equal(fires + 2, All<Fire>("fire").Length);
		Assert.Equal(13, All<Mayoke>("mayoke").Length);

		// The talisman's heads give 2 fires when tapped.
		GameObject head = (GameObject)Object.Instantiate(Resources.Load("effect/namakubi_effect"));
		head.transform.position = player.position + new Vector3(0f, 0f, 3f);
		Do("tap namakubi_effect(Clone)");
		Assert.Equal(fires + 4, All<Fire>("fire").Length);
	}

	// Job 14: a surprise ghost strikes when the player walks close: a life lost, red flash, the light
	// dims by life; a life comes back 6 s after the last damage.
	[Fact]
	public void ASurpriseGhostStrikesWhenThePlayerComesCloseAndLifeComesBack()
	{
		Ghost ghost = GhostTwo();
		ghost.surpriseFlg = true;
		Do(toPoint2);
		Do("drag 0 150 1");
		Assert.Equal(2, Main.sakuraLife);
		Assert.False(ghost.surpriseFlg);
		Light light = Obj("mainLight").GetComponent<Light>();
		Run(0.6f);
		Assert.False(Obj("DamageRed").activeSelf);
		Assert.Equal("cubemap4", light.cookie.name);
		Main.lastDamageTime -= 6;
		Run(0.1f);
		Assert.Equal(3, Main.sakuraLife);
		Assert.Equal("cubemap3", light.cookie.name);
	}

	// Job 14's rules: below level 18 life stops at 1 (cubemap5); from level 18 it reaches 0 and the
	// light goes out.
	[Fact]
	public void LifeStopsAtOneBelowLevel18AndReachesZeroFrom18()
	{
		Room(d => d.level = 17);
		Light light = Obj("mainLight").GetComponent<Light>();
		for (int i = 0; i < 3; i++)
		{
			Main.sakuraDamageId = 1;
			Run(0.1f);
			Assert.True(Obj("DamageRed").activeSelf);
			Run(0.6f);
		}
		Assert.Equal(1, Main.sakuraLife);
		Assert.Equal("cubemap5", light.cookie.name);
		Data.level = 18;
		Main.sakuraDamageId = 1;
		Run(0.7f);
		Assert.Equal(0, Main.sakuraLife);
		Assert.Equal(0f, light.intensity);
	}
}
