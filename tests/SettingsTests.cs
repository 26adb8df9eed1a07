using System.Collections.Generic;
using System.Linq;
using Xunit;
using UnityEngine;
using static ProfileAndMenuTests;

// Job 17: the settings menu in a stage.
public class SettingsTests {
	public SettingsTests() { Host.Reset(); }

	static readonly string[] Names = { "SoundToggleButton", "InterfaceToggleButton", "EffectsToggleButton", "HelpButton",
		"ReplayButton", "QuitToMenuButton", "QuitGameButton", "CloseButton" };
	StageScene.Stage stage;

	// Starts a stage and opens its settings menu as the HUD's settings button would; returns the menu's buttons by name.
	Dictionary<string, GameObject> Open() {
		stage = StageScene.Build(new StageScene.Options { configure = s => s.MainScreen.AddComponent<MainScreenSetPosition>().positionTwoY = 300 });
		var menu = Host.Prefab(() => {
			var root = new GameObject("Settings") { tag = "SettingsMenu" };
			root.AddComponent<SettingsMenuScreen>().optionsPrefab = Blank("Options", "Options");
			for (int i = 0; i < Names.Length; i++) {
				var b = Button<SettingsMenuScreenAction>(Names[i], StageScene.GuiX + 40 * i - 160, 200);
				b.transform.parent = root.transform;
				var a = b.GetComponent<SettingsMenuScreenAction>();
				a.isSoundButton = i == 0; a.isToggleButton = i == 1; a.isToggleEffectsbutton = i == 2; a.helpPrefab = Blank("Help", "Help");
				if (i < 3) b.AddComponent<PackedSprite>();
			}
			return root;
		});
		Host.Step();
		var open = (GameObject)Object.Instantiate(menu);
		Host.Step();
		return open.transform.Cast<Transform>().ToDictionary(t => t.name, t => t.gameObject);
	}

	[Fact]
	public void SettingsMenuPausesTheStageTogglesOptionsAndLeaves() {
		var b = Open();
		void Press(string n) => Click(stage.GuiCamera, b[n]);
		int Frame(int i) => b[Names[i]].GetComponent<PackedSprite>().curFrame;
		// A reused vulcan shot shows a weapon flare only while effects are on.
		bool Flares() { stage.Queue.Pop("VulcanProjectile"); Host.Step(); return stage.Queue.Pop("VulcanProjectile").GetComponent<Projectile>().flare != null; }
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Options"));
		Assert.Equal((0, 0, 0), (Frame(0), Frame(1), Frame(2)));

		Press("SoundToggleButton");
		Assert.Equal((0f, 1), (AudioListener.volume, Frame(0)));
		Press("SoundToggleButton");
		Assert.Equal((true, 0), (AudioListener.volume > 0, Frame(0)));
		Press("InterfaceToggleButton");
		Assert.Equal((1, 300f, 1), (PlayerPrefs.GetInt("MainMenuLocation"), stage.MainScreen.transform.position.y, Frame(1)));
		Assert.True(Flares());
		Press("EffectsToggleButton");
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("EffectsQuality"), Frame(2)));
		Assert.False(Flares());
		Press("HelpButton");
		Press("HelpButton");
		Assert.Single(GameObject.FindGameObjectsWithTag("Help"));
		Press("CloseButton");
		Assert.Null(GameObject.FindGameObjectWithTag("SettingsMenu"));
		Assert.Equal(1, Time.timeScale);

		foreach (var (button, level) in new[] { ("ReplayButton", "Stage11"), ("QuitToMenuButton", "MainMenu") }) {
			Click(stage.GuiCamera, Open()[button]);
			Assert.Equal(("LoadingScreen", level), (Host.LoadedLevel, PlayerPrefs.GetString("LevelToLoad")));
		}
		Click(stage.GuiCamera, Open()["QuitGameButton"]);
		Assert.True(Host.QuitRequested);
	}
}
