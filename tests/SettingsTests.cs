/*
 * Opens the HUD settings menu on a fresh stage and works each of its buttons. The menu pauses
 * time, and the sound, interface and effects toggles change their state and button frames. Help
 * opens only once, and Close resumes time. Replay, QuitToMenu and QuitGame each leave the stage.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using UnityEngine;
using static ProfileAndMenuTests;

// The settings menu in a stage.
public class SettingsTests {
	public SettingsTests() { Host.Reset(); }

	StageScene.Stage stage;

	// Starts a stage and opens its settings menu with the HUD's settings button; returns the menu's buttons by name.
	Dictionary<string, GameObject> Open() {
		stage = StageScene.Build(new StageScene.Options { configure = s => { s.Prefabs["SettingsOptions"].tag = "Options"; s.Prefabs["HelpScreen"].tag = "Help"; } });
		Host.Step();
		Click(stage.GuiCamera, stage.SettingsButton);
		Host.Step();
		// The menu's children are keyed by name, so a duplicate name would make ToDictionary
		// throw.
		return GameObject.FindGameObjectWithTag("SettingsMenu").transform.Cast<Transform>().ToDictionary(t => t.name, t => t.gameObject);
	}

	[Fact]
	public void SettingsMenuPausesTheStageTogglesOptionsAndLeaves() {
		var b = Open();
		void Press(string n) => Click(stage.GuiCamera, b[n]);
		// Frame reads the sprite frame of the i-th toggle listed in StageScene.SettingsButtons.
		int Frame(int i) => b[StageScene.SettingsButtons[i]].GetComponent<PackedSprite>().curFrame;
		// A reused vulcan shot shows a weapon flare only while effects are on.
		bool Flares() { stage.Queue.Pop("VulcanProjectile"); Host.Step(); return stage.Queue.Pop("VulcanProjectile").GetComponent<Projectile>().flare != null; }
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Options"));
		Click(stage.GuiCamera, stage.SettingsButton);   // already open: no second menu
		Assert.Single(GameObject.FindGameObjectsWithTag("SettingsMenu"));
		Assert.Equal((0, 0, 0), (Frame(0), Frame(1), Frame(2)));

		Press("SoundToggleButton");
		// Sound off sets the listener volume to 0 and the frame to 1; pressing again restores
		// both.
		Assert.Equal((0f, 1), (AudioListener.volume, Frame(0)));
		Press("SoundToggleButton");
		Assert.Equal((1f, 0), (AudioListener.volume, Frame(0)));
		Press("InterfaceToggleButton");
		// The interface toggle saves MainMenuLocation as 1 and moves the main screen to y 630.
		Assert.Equal((1, 630f, 1), (PlayerPrefs.GetInt("MainMenuLocation"), stage.MainScreen.transform.position.y, Frame(1)));
		Assert.True(Flares());
		Press("EffectsToggleButton");
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("EffectsQuality"), Frame(2)));
		Assert.False(Flares());
		Press("HelpButton");
		// Pressing Help twice still leaves only one help screen.
		Press("HelpButton");
		Assert.Single(GameObject.FindGameObjectsWithTag("Help"));
		Press("CloseButton");
		Assert.Null(GameObject.FindGameObjectWithTag("SettingsMenu"));
		Assert.Equal(1, Time.timeScale);

		// Open builds a new stage each time, because each of these buttons loads the LoadingScreen
		// with the named level to follow.
		foreach (var (button, level) in new[] { ("ReplayButton", "Stage1-1"), ("QuitToMenuButton", "MainMenu") }) {
			Click(stage.GuiCamera, Open()[button]);
			Assert.Equal(("LoadingScreen", level), (Host.LoadedLevel, PlayerPrefs.GetString("LevelToLoad")));
		}
		Click(stage.GuiCamera, Open()["QuitGameButton"]);
		Assert.True(Host.QuitRequested);
	}
}
