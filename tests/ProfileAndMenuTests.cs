using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using UnityEngine;

// Jobs 1-4: first run of the profile, title screen, loading a level, main menu.
public class ProfileAndMenuTests {
	public ProfileAndMenuTests() { Host.Reset(); }

	// Scene helpers, shared with StageSelectTests.
	internal static Camera Cam(string tag = "GuiCamera") {
		var g = new GameObject(tag) { tag = tag };
		// This puts the camera 10 units back on z from the z 0 plane where Button places its
		// colliders.
		g.transform.position = new Vector3(0, 0, -10);
		return g.AddComponent<Camera>();
	}
	/// <summary>
	/// The object is named after the method that its TortavioGuiObject is told to call on click,
	/// with T added beside it.
	/// </summary>
	internal static GameObject Button<T>(string method, float x, float y = 0) where T : Component {
		var g = new GameObject(method);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>();
		g.AddComponent<T>();
		g.AddComponent<TortavioGuiObject>().onClickMethodName = method;
		return g;
	}
	internal static GameObject Blank(string name, string tag = "Untagged") => Host.Prefab(() => new GameObject(name) { tag = tag });
	internal static void Click(Camera cam, GameObject button) => Host.ClickWorld(cam, button.transform.position);
	/// <summary>
	/// Any earlier load handler is replaced by one that only records level names in order.
	/// </summary>
	internal static List<string> Loads() { var l = new List<string>(); Host.OnLoadLevel = l.Add; return l; }

	static void StartGame() { Host.Scene(() => new GameObject().AddComponent<InitializeGame>()); Host.Step(); }

	[Fact]
	public void FirstRunWritesTheDefaultProfileAndLaterRunsKeepIt() {
		StartGame();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(new[] { 1, 100, 0, 0, 0, 1 }, new[] { "GameInitialized", "Credits", "StageEvolution", "MainMenuLocation", "EffectsQuality", "Tutorial" }.Select(k => PlayerPrefs.GetInt(k)));
		var stages = Enumerable.Range(1, 4).SelectMany(w => Enumerable.Range(1, 5).Select(s => "Stage" + w + "-" + s));
		Assert.DoesNotContain(stages, StageUnlockSystem.IsStageUnlocked);
		Assert.True(ResearchSystem.HasResearched("Research_Tower_Harvest") && ResearchSystem.HasResearched("Research_Tower_Vulcan"));
		Assert.False(ResearchSystem.HasResearched("Research_Tower_Laser") || ResearchSystem.HasResearched("Research_MotherShip_Hangar"));

		// The second start sees GameInitialized already at 1, so 100 + 400 = 500 credits and the
		// unlock both survive.
		CreditSystem.AddCredits(400);
		StageUnlockSystem.UnlockStage("Stage1-1");
		StartGame();
		Assert.Equal(500, CreditSystem.GetAmount());
		Assert.True(StageUnlockSystem.IsStageUnlocked("Stage1-1"));

		// A reset profile (GameInitialized 0) starts over.
		PlayerPrefs.SetInt("GameInitialized", 0);
		PlayerPrefs.SetInt("MainMenuLocation", 1);
		// With GameInitialized at 0 the defaults are written again, which also puts
		// MainMenuLocation back from 1 to 0.
		StartGame();
		Assert.Equal(100, CreditSystem.GetAmount());
		Assert.False(StageUnlockSystem.IsStageUnlocked("Stage1-1"));
		Assert.Equal(0, PlayerPrefs.GetInt("MainMenuLocation"));
	}

	[Fact]
	public void TitleScreenGoesToTheMainMenuAfterItsTimeout() {
		Host.Scene(() => new GameObject().AddComponent<TitleScreenTimeout>().timeOut = 2);
		Host.Run(1.9f);
		Assert.Null(Host.LoadedLevel);
		Host.Run(0.2f);
		Assert.Equal("MainMenu", Host.LoadedLevel);
	}

	[Fact]
	public void LoadLevelGoesThroughTheLoadingScreenToTheStage() {
		var stage = Blank("Stage", "Stage");
		var fps = Blank("Fps");
		// A LoadingScreen level gets LoadScene, which loads the level saved in LevelToLoad. Any
		// other level gets a LoadingScreen that waits 1 s and then brings in the stage prefab.
		Host.OnLoadLevel = level => Host.Scene(() => {
			var g = new GameObject(level) { tag = "Loading" };
			if (level == "LoadingScreen") { g.AddComponent<LoadScene>(); return; }
			var l = g.AddComponent<LoadingScreen>();
			l.waitTime = 1; l.fpsMeter = fps; l.stageToLoad = stage;
		});
		TortavioSystem.LoadLevel("Stage1-1");
		Host.Step();
		Assert.Equal(("LoadingScreen", "Stage1-1"), (Host.LoadedLevel, PlayerPrefs.GetString("LevelToLoad")));
		Host.Step();
		Assert.Equal("Stage1-1", Host.LoadedLevel);
		Host.Run(0.9f);
		// At 0.9 s the wait isn't over; by 1.1 s the stage exists and the Loading object is gone.
		Assert.Null(GameObject.FindGameObjectWithTag("Stage"));
		Host.Run(0.2f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Stage"));
		Assert.Null(GameObject.FindGameObjectWithTag("Loading"));

		// Nothing saved to load: LoadScene falls back to the main menu.
		PlayerPrefs.DeleteAll();
		// With no handler, the MainMenu load builds nothing and is only noted by the host.
		Host.OnLoadLevel = null;
		Host.Scene(() => new GameObject().AddComponent<LoadScene>());
		Host.Step();
		Assert.Equal("MainMenu", Host.LoadedLevel);
	}

	/// <summary>
	/// Order matters here: a button's index sets its x as index * 1.2 - 5, and the first five
	/// buttons open screens.
	/// </summary>
	static readonly string[] MenuButtons = { "StoryButton", "SurvivalButton", "HelpButton", "ResearchButton", "CreditsButton", "GiveCreditsButton", "GiveAllButton", "ResetButton", "QuitGameButton" };

	static void ClickMenu(string button) {
		Camera cam = null;
		GameObject[] buttons = null;
		// Each click builds a fresh scene with all nine buttons and clicks just one.
		Host.Scene(() => { cam = Cam(); buttons = MenuButtons.Select((b, i) => Button<MainMenuButtonActions>(b, i * 1.2f - 5)).ToArray(); });
		Click(cam, buttons[Array.IndexOf(MenuButtons, button)]);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndChangeTheProfile() {
		var loads = Loads();
		PlayerPrefs.SetInt("GameInitialized", 1);
		foreach (var b in MenuButtons.Take(5)) ClickMenu(b);
		PlayerPrefs.SetInt("Credits", 50);
		ClickMenu("GiveCreditsButton");
		Assert.Equal(9999, CreditSystem.GetAmount());
		PlayerPrefs.SetInt("Credits", 50);
		ClickMenu("GiveAllButton");
		Assert.Equal(9999, CreditSystem.GetAmount());
		Assert.True(StageUnlockSystem.IsStageUnlocked("Stage4-5") && ResearchSystem.HasResearched("Research_Tower_Recharge"));
		ClickMenu("ResetButton");
		Assert.Equal(0, PlayerPrefs.GetInt("GameInitialized"));
		Assert.Equal("MainMenu", PlayerPrefs.GetString("LevelToLoad"));
		// Five screen loads come first, then one LoadingScreen each for the give-credits, give-all
		// and reset buttons.
		Assert.Equal(new[] { "StageSelectScreen", "SurvivalSelectScreen", "HelpScreen", "ResearchScreen", "CreditsScreen", "LoadingScreen", "LoadingScreen", "LoadingScreen" }, loads);
		ClickMenu("QuitGameButton");
		Assert.True(Host.QuitRequested);
	}

	static void Drag(float fromX, float toX) {
		// The drag presses and steps, then moves, releases and steps again; y 384 is mid-height on
		// the default 768 screen.
		Host.Mouse(fromX, 384); Host.MouseButton(true); Host.Step();
		Host.Mouse(toX, 384); Host.MouseButton(false); Host.Step();
	}

	[Fact]
	public void MenuScreensFollowTheProfileDragsAndHover() {
		PlayerPrefs.SetInt("MainMenuLocation", 1);
		Camera cam = null;
		GameObject main = null;
		PackedSprite hover = null;
		Host.Scene(() => {
			cam = Cam();
			cam.gameObject.AddComponent<FlickSelectCamera>().guiObjects = new[] { 0f, 1000f, 2000f }.Select(x => {
				var s = new GameObject().AddComponent<TortavioGuiObject>(); s.transform.position = new Vector3(x, 0, 0); return s; }).ToArray();
			main = new GameObject("MainScreen");
			var set = main.AddComponent<MainScreenSetPosition>(); set.positionOneY = -3; set.positionTwoY = 7;
			main.AddComponent<AnimateMenu>();
			var h = new GameObject("Hover") { tag = "GuiButton" };
			h.transform.position = new Vector3(0, -2, 0);
			h.AddComponent<BoxCollider>();
			hover = h.AddComponent<PackedSprite>();
			h.AddComponent<TortavioGuiMouseOverButton>().offAnim = 2;
		});
		Host.Step();
		// MainMenuLocation 1 puts the main screen at positionTwoY after one frame.
		Assert.Equal(7, main.transform.position.y);

		var over = Host.WorldToScreen(cam, hover.transform.position);
		Host.Mouse(over.x, over.y);
		Host.Run(0.2f);
		Assert.Equal((1, true), (hover.curFrame, hover.paused));
		Host.Mouse(0, 0);
		Host.Run(0.2f);
		// Once the mouse leaves, the sprite's frame becomes 2, the offAnim value.
		Assert.Equal(2, hover.curFrame);

		Drag(600, 300);
		Host.Step();
		Assert.InRange(cam.transform.position.x, 1, 999);
		Host.Run(2.1f);
		// A 300-pixel leftward drag starts the camera toward the next object at x 1000, where it
		// settles.
		Assert.Equal(1000, cam.transform.position.x);
		Drag(300, 600);
		Drag(300, 600);
		Host.Run(2.1f);
		Assert.Equal(0, cam.transform.position.x);

		var anim = main.GetComponent<AnimateMenu>();
		// In each call the distance starts at the second argument and moves toward the first in
		// steps of 10, stopping one step past it: 95 to -5, 25 to 45, and 45 to 25.
		anim.AnimateLeft(0, 95);
		Host.Step();
		Assert.Equal(85, anim.animateDistance);
		Host.Run(1);
		Assert.Equal((-5, false), (anim.animateDistance, anim.menuAnimating));
		anim.AnimateUp(40, 25);
		Host.Run(1);
		Assert.Equal((45, false), (anim.animateDistance, anim.menuAnimating));
		anim.AnimateDown(30, 45);
		Host.Run(1);
		Assert.Equal((25, false), (anim.animateDistance, anim.menuAnimating));
	}
}
