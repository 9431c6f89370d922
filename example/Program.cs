// The start: plays the host's part for the game's first screen (the profile choice), prints what it shows,
// then chooses profile 1. Saves go to the folder given as the argument, else to a new temp folder.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	/// <summary>
	/// The new object adds itself to Player.objects with a Transform. The parent setter keeps world
	/// position and scale, which are zero and one here, so local values don't change.
	/// </summary>
	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static void Main(string[] args)
	{
		// Guid format "N" is 32 hex digits without hyphens, so each run without an argument gets a
		// folder name no other run used.
		Application.persistentDataPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Console.WriteLine("saves: " + Application.persistentDataPath);

		GameObject root = Obj("UI Root", null);
		// Components added to an active object get Awake and OnEnable at once, before any children
		// exist. Their Start waits for Player.Run, when the whole tree is built.
		root.AddComponent<init>();
		root.AddComponent<iniheyzap>();
		root.AddComponent<UnityAnalyticsIntegration>();

		GameObject music = Obj("BackgroundMusic", root);
		music.AddComponent<AudioSource>();
		BackgroundMusicManager musicManager = music.AddComponent<BackgroundMusicManager>();
		// BackgroundMusicManager's Awake ran before this assignment, so only its Start and later
		// calls see the texture.
		musicManager.texture = Obj("Icon", music).AddComponent<UITexture>();

		ProfileController profiles = root.AddComponent<ProfileController>();
		profiles.profiles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject slot = Obj("Profile" + (i + 1), root);
			foreach (string label in new[] { "GoldLabel", "GemsLabel", "StarLabel", "ChapterLabel" })
				Obj(label, slot).AddComponent<UILabel>();
			slot.AddComponent<UIButton>().onClick.Add(new EventDelegate(profiles, "selectProfile"));
			profiles.profiles[i] = slot;
		}

		GameObject comeBack = Obj("ComeBack", root);
		comeBack.AddComponent<ComeBackController>();
		for (int day = 1; day <= 7; day++) {
			GameObject cell = Obj("Day" + day, comeBack);
			// All seven cells share this tag, so FindGameObjectsWithTag returns them in creation
			// order, Day1 first.
			cell.tag = "CellComeBack";
			cell.AddComponent<UITexture>();
			CellCBManager manager = cell.AddComponent<CellCBManager>();
			manager.daylabel = Obj("DayLabel", cell).AddComponent<UILabel>();
			manager.daygems = Obj("GemsLabel", cell).AddComponent<UILabel>();
			manager.typeTexture = Obj("Type", cell).AddComponent<UITexture>();
			manager.lockTexture = Obj("Lock", cell);
			manager.tomorrowTexture = Obj("Tomorrow", cell);
		}

		// With the default step of 0.05 this is two frames, at t = 0 and t = 0.05. The first frame
		// calls Start and then Update on each active component.
		Player.Run(0.1f);

		foreach (GameObject slot in profiles.profiles) {
			Console.Write(slot.name + ":");
			foreach (string label in new[] { "GoldLabel", "GemsLabel", "StarLabel", "ChapterLabel" })
				Console.Write(" " + label + "=" + slot.transform.Find(label).GetComponent<UILabel>().text);
			Console.WriteLine();
		}
		Console.WriteLine("daily bonus: day " + ES2.Load<int>(GamePublic.sceneObjectFile + "?tag=DailyBonus") + ", gems now " + GamePublic.getGems());
		Console.WriteLine("music: " + (musicManager.isEnableSound ? "on" : "off") + ", icon " + musicManager.texture.mainTexture.name);

		// Every component of the slot that has OnClick gets the call. A level load inside it
		// finishes before it returns, so loadedLevelName already shows the new level.
		profiles.profiles[0].SendMessage("OnClick");
		Console.WriteLine("clicked Profile1, level loaded: " + Application.loadedLevelName);
	}
}
