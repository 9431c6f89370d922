/*
 * Drives the menu scripts through hand-built scene objects: profile slots, character choice, the
 * story button, the daily bonus dialog, the music toggle, progress reset, the rating download and
 * analytics. Each test resets saved state with Host.Fresh, builds only the objects a script looks
 * up, runs Player.Frame so the scripts' start-up code runs, and clicks buttons that Host.Button
 * wires to a named method. Scene loads are checked through Application.loadedLevelName, and saved
 * values through Host.Load and Host.Saved.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Builds three slots, each with the four labels the controller fills, plus buttons for slots 1
	/// and 3 only. A new controller is built whenever the test needs the labels drawn again.
	/// </summary>
	static ProfileController Profiles()
	{
		GameObject root = Host.Obj("Profiles");
		ProfileController pc = root.AddComponent<ProfileController>();
		pc.profiles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			pc.profiles[i] = Host.Obj("Slot" + i, root);
			foreach (string l in new[] { "GoldLabel", "GemsLabel", "StarLabel", "ChapterLabel" }) Host.Add<UILabel>(l, pc.profiles[i]);
		}
		Host.Button("Profile1", root, pc, "selectProfile");
		Host.Button("Profile3", root, pc, "selectProfile");
		Player.Frame();
		return pc;
	}

	static string Text(ProfileController pc, int slot, string label)
	{
		return pc.profiles[slot].transform.Find(label).GetComponent<UILabel>().text;
	}

	[Fact]
	public void ProfileSlotShowsItsBalanceOnceChosen()
	{
		Host.Fresh();
		ProfileController pc = Profiles();
		// A slot that was never chosen shows a dash instead of a balance.
		Assert.Equal("-", Text(pc, 0, "GoldLabel"));
		// The button named Profile1 selects slot index 0 and opens the menu scene.
		Host.Click("Profiles/Profile1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, Host.Load<int>("lastSelectProfile"));
		GamePublic.addCoins(120);
		GamePublic.addGems(4);
		// Slot 0's keys carry no profile suffix, so totalStar11 counts toward its 3 stars.
		Host.Save("totalStar11", 3);
		pc = Profiles();
		Assert.Equal("120 4 3", Text(pc, 0, "GoldLabel") + " " + Text(pc, 0, "GemsLabel") + " " + Text(pc, 0, "StarLabel"));
		Assert.Equal("-", Text(pc, 2, "StarLabel"));
		Host.Click("Profiles/Profile3");
		Assert.Equal(2, Host.Load<int>("lastSelectProfile"));
		// Choosing slot index 2 also saves a Profile2 key.
		Assert.True(Host.Saved("Profile2"));
		Host.Save("lastDayUnlock13", true);
		Host.Save("lastDayUnlock152", true);
		pc = Profiles();
		// lastDayUnlock13 in slot 0 reads Chapter 13 and lastDayUnlock152 in slot 2 reads Chapter
		// 15, so the trailing slot number is not shown.
		Assert.Equal("Chapter 13", Text(pc, 0, "ChapterLabel"));
		Assert.Equal("Chapter 15", Text(pc, 2, "ChapterLabel"));
		Host.Save("lastActiveCity-22", true);
		Host.Save("lastDayUnlock222", true);
		Assert.Equal("Chapter 22", Text(Profiles(), 2, "ChapterLabel"));   // the highest city's day
	}

	/// <summary>
	/// A character card whose Background sprite depth shows which card is on top.
	/// </summary>
	static GameObject Character(string name, GameObject root)
	{
		GameObject c = Host.Obj(name, root);
		Host.Add<UISprite>("Background", c);
		return c;
	}

	static int Depth(GameObject c) { return c.transform.Find("Background").GetComponent<UISprite>().depth; }

	[Fact]
	public void CharacterChoiceTogglesSavesAndGoesBack()
	{
		Host.Fresh();
		Host.Save("lastSelectProfile", 2);
		GameObject root = Host.Obj("Choose");
		ChooseCharacter cc = root.AddComponent<ChooseCharacter>();
		cc.blurBackground = Host.Obj("Blur", root);
		cc.blurBackground.SetActive(false);
		cc.character1 = Character("Character1", root);
		cc.character2 = Character("Character2", root);
		cc.select1 = Host.Obj("Select1", root);
		cc.select2 = Host.Obj("Select2", root);
		cc.message1 = Host.Obj("Message1", root);
		cc.message2 = Host.Obj("Message2", root);
		Player.Frame();
		// The first frame turns the blur background on, even though it was built inactive.
		Assert.True(cc.blurBackground.activeSelf);
		Host.Click(Host.Button("Girl", root, cc, "toggleCharacter"));
		Assert.True(cc.select1.activeSelf && cc.message1.activeSelf && !cc.select2.activeSelf);
		// Choosing a card shows its tick and message and raises its background to depth 3.
		// Choosing the other card then drops this one back to 1.
		Assert.Equal(3, Depth(cc.character1));
		Host.Click(Host.Button("Boy", root, cc, "toggleCharacter"));
		Assert.True(cc.select2.activeSelf && cc.message2.activeSelf && !cc.message1.activeSelf);
		Assert.Equal(3, Depth(cc.character2));
		Assert.Equal(1, Depth(cc.character1));
		Host.Click(Host.Button("Back", root, cc, "backToPrevScene"));
		Assert.Equal("Menu", Application.loadedLevelName);
		SelectCharacterController sc = Host.Add<SelectCharacterController>("Select");
		// The Boy button saves Boy under character2, the 2 matching the profile saved at the start
		// of the test, then opens WorldScene.
		Host.Click(Host.Button("Boy", sc.gameObject, sc, "selectCharacter"));
		Assert.Equal("Boy", Host.Load<string>("character2"));
		Assert.Equal("WorldScene", Application.loadedLevelName);
	}

	[Fact]
	public void StoryStartsCityOneDayZero()
	{
		// The nonzero values given to Host.Fresh make the reset to city 1, day 0 visible.
		Host.Fresh(3, 7);
		StorySceneController s = Host.Add<StorySceneController>("Story");
		Host.Click(Host.Button("Next", s.gameObject, s, "nextScene"));
		Assert.Equal(1, GamePublic.current_city);
		Assert.Equal(0, GamePublic.current_level);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds the seven day cells tagged CellComeBack, each with its own texture plus the labels
	/// and markers CellCBManager fills. ComeBackController then pays and draws the bonus within one
	/// frame.
	/// </summary>
	static CellCBManager[] ComeBack()
	{
		GameObject dialog = Host.Obj("ComeBack");
		CellCBManager[] cells = new CellCBManager[7];
		for (int i = 0; i < 7; i++) {
			GameObject cell = Host.Obj("Day" + (i + 1), dialog, "CellComeBack");
			cell.AddComponent<UITexture>();
			CellCBManager m = cells[i] = cell.AddComponent<CellCBManager>();
			m.daylabel = Host.Add<UILabel>("Day", cell);
			m.daygems = Host.Add<UILabel>("Gems", cell);
			m.typeTexture = Host.Add<UITexture>("Type", cell);
			m.lockTexture = Host.Obj("Lock", cell);
			m.tomorrowTexture = Host.Obj("Tomorrow", cell);
		}
		dialog.AddComponent<ComeBackController>();
		Player.Frame();
		return cells;
	}

	[Fact]
	public void DailyBonusPaysTheStreakDayOnceADay()
	{
		Host.Fresh();
		CellCBManager[] cells = ComeBack();
		// The first visit pays day 1's single gem and ticks cell 0. Cell 1 is marked as tomorrow
		// and still locked, and cell 2 shows its 3-gem reward with no tomorrow marker.
		Assert.Equal(1, GamePublic.getGems());
		Assert.Equal("tickOK", cells[0].typeTexture.mainTexture.name);
		Assert.Equal("Background_on", cells[0].GetComponent<UITexture>().mainTexture.name);
		Assert.True(cells[1].tomorrowTexture.activeSelf && cells[1].lockTexture.activeSelf);
		Assert.Equal("Day 3 3 GEMS gem2", cells[2].daylabel.text + " " + cells[2].daygems.text + " " + cells[2].typeTexture.mainTexture.name);
		Assert.False(cells[2].tomorrowTexture.activeSelf);
		// A second visit on the same day pays nothing.
		ComeBack();
		Assert.Equal(1, GamePublic.getGems());
		// With the streak at 2 and the last bonus taken yesterday, the visit pays day 3's 3 gems
		// (1 + 3 = 4), unlocks cell 2 and marks cell 3 as tomorrow. DateBonus holds an OLE
		// Automation date.
		Host.Save("DailyBonus", 2);
		Host.Save("DateBonus", DateTime.Now.AddDays(-1).ToOADate());
		cells = ComeBack();
		Assert.Equal(4, GamePublic.getGems());
		Assert.False(cells[2].lockTexture.activeSelf);
		Assert.True(cells[3].tomorrowTexture.activeSelf);
		// A gap of two days restarts the streak: day 1 pays one gem (4 + 1 = 5) and DailyBonus is
		// saved back as 1.
		Host.Save("DateBonus", DateTime.Now.AddDays(-2).ToOADate());
		ComeBack();
		Assert.Equal(5, GamePublic.getGems());
		Assert.Equal(1, Host.Load<int>("DailyBonus"));
	}

	[Fact]
	public void MusicToggleSavesAndSwapsIcons()
	{
		Host.Fresh();
		// One BackgroundMusicManager sits on the object with the AudioSource, and another, on
		// Music, owns the toggle button. Both need a texture for the icon.
		GameObject bg = Host.Obj("BackgroundMusic");
		AudioSource audio = bg.AddComponent<AudioSource>();
		bg.AddComponent<BackgroundMusicManager>().texture = bg.AddComponent<UITexture>();
		BackgroundMusicManager music = Host.Add<BackgroundMusicManager>("Music");
		music.texture = music.gameObject.AddComponent<UITexture>();
		GameObject button = Host.Button("Toggle", music.gameObject, music, "toggleMusicStage");
		Player.Frame();
		Assert.True(audio.isPlaying);
		Host.Click(button);
		// Each click flips and saves enableSound, stops or starts the shared audio, and swaps the
		// button icon.
		Assert.False(Host.Load<bool>("enableSound"));
		Assert.False(audio.isPlaying);
		Assert.Equal("music-off1", music.texture.mainTexture.name);
		Host.Click(button);
		Assert.True(Host.Load<bool>("enableSound"));
		Assert.True(audio.isPlaying);
		Assert.Equal("MUSIC", music.texture.mainTexture.name);
	}

	[Fact]
	public void ResetDeletesTheProfilesProgress()
	{
		Host.Fresh();
		Host.Save("lastSelectProfile", 2);
		// Every key ending in profile 2's suffix is removed, while profile 0's unsuffixed money
		// and stars survive. The money is stored as a long.
		string[] keys = { "totalGem2", "totalMoney2", "lastActiveCity-32", "totalStar232", "lastDayUnlock242" };
		foreach (string k in keys) Host.Save(k, 1);
		Host.Save("totalMoney", 9L);
		Host.Save("totalStar12", 3);
		ResetMenuController r = Host.Add<ResetMenuController>("ResetMenu");
		Host.Click(Host.Button("Yes", r.gameObject, r, "resetGame"));
		Assert.All(keys, k => Assert.False(Host.Saved(k)));
		Assert.Equal(9, GamePublic.getCoinsByProfile(0));
		Assert.True(Host.Saved("totalStar12"));             // slot 0's city 1 day 2
		Assert.Equal("ChooseCharacter", Application.loadedLevelName);
	}

	static void Download(string url)
	{
		// Runs one rating download against url with the menu hidden. Whether the download succeeds
		// or fails, the menu must come back and the Ratting object must be gone. The default URL
		// is put back in finally, so later tests never see the test server's port.
		GameObject menu = Host.Obj("Menu");
		menu.SetActive(false);
		Host.Add<RattingDownloadObject>("Ratting").menuController = menu;
		GamePublic.urlratting = url;
		try { Player.Frame(); } finally { GamePublic.urlratting = "http://localhost/ratting.txt"; }
		Assert.True(menu.activeSelf);
		Assert.Null(GameObject.Find("Ratting"));
	}

	[Fact]
	public void RatingDownloadSavesTheTextAndShowsTheMenu()
	{
		Host.Fresh();
		// Port 0 lets the OS pick a free loopback port. The task serves exactly one HTTP request:
		// it reads header lines up to the blank line and answers 200 with the three-byte body 4.5.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		int port = ((IPEndPoint)server.LocalEndpoint).Port;
		Task.Run(() => {
			using (TcpClient c = server.AcceptTcpClient()) {
				StreamReader request = new StreamReader(c.GetStream());
				while (!string.IsNullOrEmpty(request.ReadLine())) { }
				StreamWriter response = new StreamWriter(c.GetStream());
				response.Write("HTTP/1.1 200 OK\r\nContent-Length: 3\r\nConnection: close\r\n\r\n4.5");
				response.Flush();
			}
		});
		Download("http://127.0.0.1:" + port + "/ratting.txt");
		server.Stop();
		Assert.Equal("4.5", Host.Load<string>("Ratting"));
		// With state reset and the server stopped, the request fails, so nothing is saved, yet
		// Download still expects the menu back.
		Host.Fresh();
		Download("http://127.0.0.1:" + port + "/ratting.txt");
		Assert.False(Host.Saved("Ratting"));
	}

	[Fact]
	public void AnalyticsStartsAndLogsAShopEvent()
	{
		Host.Fresh();
		// Console output is captured to read what the analytics calls log, and it is restored in
		// finally even if a step throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			Host.Add<UnityAnalyticsIntegration>("Analytics");
			Player.Frame();
			PowerManager shop = Host.Add<PowerManager>("Shop");
			Host.Click(Host.Button("Purchase", shop.gameObject, shop, "onPurchaseItemSelect"));
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("UnityAnalytics.StartSDK: ", log.ToString());
		Assert.Contains("UnityAnalytics.CustomEvent: Purchase Shop", log.ToString());
	}
}
