/*
 * Builds stage-select, survival-select and help screens from minimal objects and clicks their
 * buttons through a camera. It checks the loaded levels, the saved level to load, and which
 * descriptions, selectors and help texts exist. The last test opens help from a stage's settings
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using UnityEngine;
using static ProfileAndMenuTests;

// Jobs 5-7: stage select, survival select, help.
public class StageSelectTests {
	public StageSelectTests() { Host.Reset(); }

	/// <summary>
	/// Action button names, in the order the actions array and the loop in the first test use them.
	/// CloseButton must stay first and ResearchButton second.
	/// </summary>
	static readonly string[] Actions = { "CloseButton", "ResearchButton", "BackButton", "LoadStage11" };

	/// <summary>
	/// Three stage buttons at y 2 and four action buttons at y -2, spaced 2 apart in x starting
	/// from -4. One step runs before returning.
	/// </summary>
	static (Camera, GameObject[], GameObject[]) StageSelect() {
		var desc = Blank("Desc");
		var selector = Host.Prefab(() => {
			var g = new GameObject("Selector") { tag = "PlanetSelector" };
			g.AddComponent<PackedSprite>();
			var p = g.AddComponent<StageSelectPlanetSelector>();
			p.icons = new[] { Blank("Icon") }; p.readouts = new[] { Blank("Readout") };
			return g;
		});
		Camera cam = null;
		GameObject[] stages = null, actions = null;
		Host.Scene(() => {
			cam = Cam();
			stages = new[] { "Tutorial", "Stage1-1", "Stage1-2" }.Select((s, i) => {
				var b = Button<StageSelectStageStatus>("ToggleDescription", i * 2 - 4, 2);
				b.tag = "StageSelectButton";
				b.GetComponent<StageSelectStageStatus>().stage = s;
				b.AddComponent<StageUnlockCheck>();
				var d = b.AddComponent<StageSelectDescriptions>(); d.planetSelectorPrefab = selector; d.descriptionPrefab = desc;
				return b;
			}).ToArray();
			actions = Actions.Select((a, i) => Button<StageSelectButtonActions>(a, i * 2 - 4, -2)).ToArray();
		});
		Host.Step();
		return (cam, stages, actions);
	}

	/// <summary>
	/// Reads the x of the stage button's only child, its description. Single throws if there is
	/// none or more than one.
	/// </summary>
	static float DescX(GameObject stage) => stage.transform.Cast<Transform>().Single().position.x;
	static GameObject[] Selectors() => GameObject.FindGameObjectsWithTag("PlanetSelector");

	[Fact]
	public void StageSelectOpensUnlockedStagesAndLoadsThem() {
		var loads = Loads();
		PlayerPrefs.SetInt("Tutorial", 1);
		StageUnlockSystem.UpdateStage("Stage1-1"); // played twice: 2 stays unlocked
		StageUnlockSystem.UpdateStage("Stage1-1");
		Assert.Equal(2, PlayerPrefs.GetInt("Stage1-1"));
		var (cam, stages, actions) = StageSelect();

		// Stage1-2 is not unlocked, so the click opens no selector.
		Click(cam, stages[2]); // locked
		Assert.Empty(Selectors());
		Click(cam, stages[0]);
		Host.Run(1);
		// After 1 s the tutorial's description has moved to x -35, and one selector shows frame 1.
		Assert.Equal(-35, DescX(stages[0]));
		var sel = Selectors().Single();
		Assert.Equal(1, sel.GetComponent<PackedSprite>().curFrame);
		Assert.Equal(4, sel.transform.Cast<Transform>().Count()); // three icons and a readout
		Click(cam, stages[1]);
		Host.Run(1);
		// Opening Stage1-1 returns the tutorial's description to -265 and leaves a single
		// selector, now on frame 0.
		Assert.Equal(new[] { -265f, -35f, -265f }, stages.Select(DescX));
		Assert.Equal(0, Selectors().Single().GetComponent<PackedSprite>().curFrame);
		// Close removes the selector and moves the open description back to -265.
		Click(cam, actions[0]);
		Host.Run(1);
		Assert.Empty(Selectors());
		Assert.Equal(-265, DescX(stages[1]));

		Click(cam, actions[1]);
		// Each action after the first leaves the screen, so the scene is rebuilt before the next
		// press. loads records ResearchScreen, then MainMenu, then LoadingScreen with Stage1-1
		// queued.
		for (int i = 2; i < Actions.Length; i++) { (cam, _, actions) = StageSelect(); Click(cam, actions[i]); }
		Assert.Equal(new[] { "ResearchScreen", "MainMenu", "LoadingScreen" }, loads);
		Assert.Equal("Stage1-1", PlayerPrefs.GetString("LevelToLoad"));
	}

	/// <summary>
	/// Four survival buttons with evolution 1 to 4, each with mouse-over, action and state
	/// components.
	/// </summary>
	static (Camera, GameObject[]) Survival() {
		Camera cam = null;
		GameObject[] buttons = null;
		Host.Scene(() => {
			cam = Cam();
			buttons = Enumerable.Range(1, 4).Select(n => {
				var b = Button<PackedSprite>("SurvivalStage" + n, n * 2 - 5);
				b.AddComponent<TortavioGuiMouseOverButton>();
				b.AddComponent<SurvivalButtonActions>();
				b.AddComponent<SurvivalButtonStates>().evolution = n;
				return b;
			}).ToArray();
		});
		return (cam, buttons);
	}

	[Fact]
	public void SurvivalStagesOpenOnlyOnceReached() {
		var loads = Loads();
		PlayerPrefs.SetInt("StageEvolution", 2);
		PlayerPrefs.SetInt("Tutorial", 1);
		var (cam, b) = Survival();
		Host.Step();
		// With StageEvolution 2 and Tutorial 1, buttons 3 and 4 are shown locked. Each is on frame
		// 2 and paused, with its collider, GUI object and mouse-over disabled.
		foreach (var g in b.Skip(2)) {
			Assert.Equal((2, true), (g.GetComponent<PackedSprite>().curFrame, g.GetComponent<PackedSprite>().paused));
			Assert.False(g.GetComponent<BoxCollider>().enabled || g.GetComponent<TortavioGuiObject>().enabled || g.GetComponent<TortavioGuiMouseOverButton>().enabled);
		}
		Assert.True(b[1].GetComponent<BoxCollider>().enabled && b[1].GetComponent<TortavioGuiObject>().enabled);
		Click(cam, b[2]);
		Assert.Empty(loads);
		// Button 2 is within the reached evolution, so it sets Survival2 as the level to load.
		Click(cam, b[1]);
		Assert.Equal("Survival2", PlayerPrefs.GetString("LevelToLoad"));

		// Once the tutorial counts above 1 the buttons stay live; the actions still refuse.
		PlayerPrefs.SetInt("Tutorial", 2);
		(cam, b) = Survival();
		// Button 4 is above evolution 2, so loads keeps its single entry.
		Click(cam, b[3]);
		Assert.Single(loads);
		Click(cam, b[0]);
		Assert.Equal(new[] { "LoadingScreen", "LoadingScreen" }, loads);
		Assert.Equal("Survival1", PlayerPrefs.GetString("LevelToLoad"));
	}

	/// <summary>
	/// Help texts are blanks tagged HelpText, so Texts lists the clone names of only the texts
	/// present.
	/// </summary>
	static GameObject Text(string name) => Blank(name, "HelpText");
	static string[] Texts() => GameObject.FindGameObjectsWithTag("HelpText").Select(g => g.name).ToArray();

	[Fact]
	public void HelpTopicsReplaceEachOtherInTheTerminal() {
		var loads = Loads();
		Camera cam = null;
		GameObject[] buttons = null;
		Host.Scene(() => {
			cam = Cam();
			var t = new GameObject("Terminal") { tag = "HelpTerminal" }.AddComponent<HelpTerminal>();
			t.defaultTitle = Text("Title"); t.defaultDescription = Text("Desc");
			buttons = new[] { "A", "B", "" }.Select((n, i) => {
				// The empty name makes the third button the back button; A and B load their own
				// title and description.
				var b = Button<HelpMenuButtonActions>(n == "" ? "BackButton" : "LoadTerminal", i * 2 - 2);
				var h = b.GetComponent<HelpMenuButtonActions>(); h.helpTitle = Text("Title" + n); h.helpDesc = Text("Desc" + n);
				return b;
			}).ToArray();
		});
		Host.Step();
		Assert.Equal(new[] { "Title(Clone)", "Desc(Clone)" }, Texts());
		Click(cam, buttons[0]);
		// Each topic replaces the texts already shown instead of adding to them.
		Assert.Equal(new[] { "TitleA(Clone)", "DescA(Clone)" }, Texts());
		Click(cam, buttons[1]);
		Assert.Equal(new[] { "TitleB(Clone)", "DescB(Clone)" }, Texts());
		Click(cam, buttons[2]);
		Assert.Equal(new[] { "MainMenu" }, loads);
	}

	[Fact]
	public void SettingsHelpInAStageShowsTowerOrMothershipHelp() {
		var s = StageScene.Build(new StageScene.Options { configure = st => {
			st.Prefabs["SettingsOptions"].tag = "Options"; st.Prefabs["TowerHelp"].tag = st.Prefabs["MotherShipHelp"].tag = "HelpText"; } });
		Host.Step();
		Click(s.GuiCamera, s.SettingsButton);
		Host.Step();
		Assert.NotNull(GameObject.FindGameObjectWithTag("Options"));
		Click(s.GuiCamera, GameObject.FindGameObjectWithTag("SettingsMenu").transform.Cast<Transform>().Single(t => t.name == "HelpButton").gameObject);
		Host.Step();
		Assert.Null(GameObject.FindGameObjectWithTag("Options")); // the help replaced the options
		// A click left of GuiX shows the tower help, and a click right of it the mothership help,
		// each replacing the other.
		Host.ClickWorld(s.GuiCamera, new Vector3(StageScene.GuiX - 50, 100, 0));
		Assert.Equal(new[] { "TowerHelp(Clone)" }, Texts());
		Host.ClickWorld(s.GuiCamera, new Vector3(StageScene.GuiX + 50, 100, 0));
		Assert.Equal(new[] { "MotherShipHelp(Clone)" }, Texts());
	}
}
