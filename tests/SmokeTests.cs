using UnityEngine;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void ProfileSlotSavesAndLoadsMenu()
	{
		Host.Fresh();
		GameObject root = Host.Obj("Profiles");
		ProfileController pc = root.AddComponent<ProfileController>();
		pc.profiles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			pc.profiles[i] = Host.Obj("Slot" + i, root);
			foreach (string l in new[] { "GoldLabel", "GemsLabel", "StarLabel", "ChapterLabel" }) Host.Add<UILabel>(l, pc.profiles[i]);
		}
		GameObject button = Host.Button("Profile1", root, pc, "selectProfile");
		Player.Frame();
		Assert.Equal("-", pc.profiles[0].transform.Find("GoldLabel").GetComponent<UILabel>().text);
		Host.Click(button);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Host.Saved("Profile"));
	}
}
