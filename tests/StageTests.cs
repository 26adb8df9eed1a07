/*
 * Plays each stage class on an enemy-free StageScene and advances game time with To. Timed events
 * are checked against the clock. Play puts inspector values into the stage through configure
 * before the first two steps. Because To takes absolute times, every check reads as seconds since
 * the stage began. Towers are placed with Place and counted with Towers.
 */
using System;
using System.Linq;
using Xunit;
using UnityEngine;
using static StageScene;

// A stage's own setup (BaseStage) and each StageNN event, on StageScene with no enemy waves.
public class StageTests {
	public StageTests() { Host.Reset(1); }

	/// <summary>Builds the stage scene with stage class `type` (inspector values set by `set`) and runs its Start.</summary>
	internal static Stage Play(Type type, Action<Stage, BaseStage> set = null, Options o = null) {
		// A given Options object is changed in place: its stage class, waves and configure are all
		// overwritten.
		o = o ?? new Options();
		o.stageClass = type; o.waves = new SpawnWaves[0];
		o.configure = st => set?.Invoke(st, st.BaseStage);
		var s = Build(o);
		// Two steps let the stage's Start run, so its setup objects exist before the test looks
		// for them.
		Host.Step(); Host.Step();
		return s;
	}
	/// <summary>
	/// To takes an absolute time and runs only the difference from Time.time, so To(5) after To(3)
	/// runs 2 s.
	/// </summary>
	internal static void To(float time) => Host.Run(time - Time.time);
	static GameObject Pf(string name, string tag, params Action<GameObject>[] parts) => Host.Prefab(() => Make(name, tag, parts));
	static void Set(object o, params object[] kv) {
		// Arguments come in name, value pairs that are set on public fields by reflection. An
		// unknown name leaves GetField returning null, and the call throws.
		for (int i = 0; i < kv.Length; i += 2) o.GetType().GetField((string)kv[i]).SetValue(o, kv[i + 1]);
	}
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	[Fact]
	public void BaseStageSavesEvolutionSpawnsResearchedMothershipResourcesMusicAndTimedDialogs() {
		// Each resource Vector3 gives x, y and the base energy in z, and the test expects the
		// resources placed at z 5.
		var o = new Options { stageEvolution = 3, resources = new[] { new Vector3(150, 100, 20000), new Vector3(-200, 50, 777) } };
		o.research["Research_MotherShip_HullStrength"] = 2; o.research["Research_MotherShip_Fusion"] = 1; o.research["Research_MotherShip_Shields"] = 1;
		o.research["Research_MotherShip_Hangar"] = 2;
		var s = Play(typeof(BaseStage), (st, b) => b.stageDialogs = new[] { new StageDialogs { dialogPrefab = Pf("Dialog", "Dialog"), displayTime = 2, destroyTime = 3 } }, o);

		Assert.Equal(3, PlayerPrefs.GetInt("StageEvolution"));
		var hull = s.MotherShip.GetComponent<HealthAndDamage>();
		Assert.Equal("(0.0, 0.0, 0.0)", s.MotherShip.transform.position.ToString());
		Assert.Equal((4200, 4200), (hull.health, hull.maxHealth));   // (int)(2000 * 1.05) * hull level 2
		var shield = GameObject.FindGameObjectWithTag("Shield");
		Assert.Equal(s.MotherShip.transform, shield.transform.parent);
		Assert.Equal(525, shield.GetComponent<HealthAndDamage>().maxHealth);   // (int)(500 * 1.05) * shield level 1
		var res = Tagged("Energy");
		Assert.Equal(new[] { "(150.0, 100.0, 5.0) 20000", "(-200.0, 50.0, 5.0) 777" },
			res.Select(r => r.transform.position + " " + r.GetComponent<Resource>().baseEnergyAmount));
		var music = s.BGMPlayer.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Contains(music.clip, s.BGMPlayer.GetComponent<TortavioBGMManager>().stageTracks);

		To(1.9f); Assert.Empty(Tagged("Dialog"));
		// The dialog appears at its displayTime of 2 s.
		To(2.1f); Assert.Single(Tagged("Dialog"));
		To(4.9f); Assert.Single(Tagged("Dialog"));   // removed 3 s after it appeared
		To(5.2f); Assert.Empty(Tagged("Dialog"));
		Assert.Single(Tagged("Fighter"));   // the hangar launches one every 5 s, up to twice its research level
		To(10.2f); Assert.Equal(2, Tagged("Fighter").Length);
		// Four fighters is the cap for hangar level 2, and the count holds at four through 40 s.
		To(40); Assert.Equal(4, Tagged("Fighter").Length);
	}

	[Fact]
	public void Stage11TransportArrivesOnTimeAndFliesIntoTheMothership() {
		Play(typeof(Stage11), (st, b) => ((Stage11)b).transports = new[] {
			new Transport { transportPrefab = Pf("Transport", "Transport", Spr(20, 20)), position = new Vector3(100, 0, 0), spawnTime = 3 } });
		To(2.9f); Assert.Empty(Tagged("Transport"));
		To(3.1f);
		var t = GameObject.FindGameObjectWithTag("Transport");
		Assert.NotNull(t.GetComponent<MoveToMotherShip>());
		// Spawned at x 100 at 3 s, it moves 7 s at 5 units/s and reaches about 65.
		To(10); Assert.InRange(t.transform.position.x, 64, 66.5f);   // 5 units/s toward the mothership at 0,0
		// From 100 to within 30 of 0 is 70 units, or 14 s, so it is gone by about 17 s.
		To(17.3f); Assert.True(t == null);                            // gone within 30 units of it
	}

	[Fact]
	public void Stage12And14SabotageBlowsUpOnlyTheTowersStandingWhenItStarts() {
		foreach (var type in new[] { typeof(Stage12), typeof(Stage14) }) {
			Host.Reset(1);
			var s = Play(type, (st, b) => Set(b, "startSabotage", 5f));
			Assert.True(s.Place("Vulcan", -60, 40));
			var early = s.Towers()[0];
			// This tower is placed after the sabotage started at 5 s, so it has to survive.
			To(5.5f); Assert.True(s.Place("Vulcan", 60, -60));
			To(7.9f); Assert.Equal(2, s.Towers().Count);   // each blast waits 3 to 8 s
			// The latest blast for the early tower falls at 5 + 8 = 13 s.
			To(13.2f);
			Assert.True(early == null);
			Assert.Single(s.Towers());
		}
	}

	[Fact]
	public void Stage21And22SolarFlaresCrossTheFieldAndHitTowersAndMothership() {
		foreach (var type in new[] { typeof(Stage21), typeof(Stage22) }) {
			Host.Reset(1);
			var flare = Pf("Flare", "Flare", Spr(50, 50), C<ColorPulse>(), C<SolarFlare>(f => f.explosionType = "Explosion"));
			var s = Play(type, (st, b) => Set(b, "solarFlare", flare, "flarePosition", new Vector3(-300, 0, 0)));
			var ship = s.MotherShip.GetComponent<HealthAndDamage>();
			if (type == typeof(Stage21)) {
				// Stage21 starts between levels with the enemy-gone dialog flag set.
				Assert.Equal(GameStatus.InBetweenLevels, s.Status.gameStatus);
				Assert.True(s.Status.enemyGoneDialog);
			} else {   // Stage22 after 0.5 s: 20000 energy more, a quarter off the mothership and its damage point
				To(0.6f);
				// 1000 starting energy plus 20000.
				Assert.Equal(21000, s.StoredEnergy);
				Assert.Equal((1500, 225), (ship.health, Tagged("MotherShip")[1].GetComponent<HealthAndDamage>().health));
			}
			Assert.True(s.Place("Vulcan", -60, 40));
			var tower = s.Towers()[0].GetComponent<HealthAndDamage>();
			To(4.9f); Assert.Empty(Tagged("Flare"));
			To(6.1f);
			var f = GameObject.FindGameObjectWithTag("Flare").transform;
			Assert.InRange(f.position.x, -250, -245);   // from -300 along +x at 50 units/s
			int hp = ship.health;
			To(8.1f);
			// By 8.1 s the flare has crossed the field and been removed.
			Assert.True(f == null);
			Assert.Equal(100, tower.health);   // 200 to every tower; 20 to the ship and 20 to its damage point, which passes it on
			Assert.Equal(hp - 40, ship.health);
			To(11); Assert.Single(Tagged("Flare"));   // the next one, every 5 s
		}
	}

	[Fact]
	public void Stage21TurnsTheMothershipLostToAFlareIntoItsFailedDialogOnce() {
		var flare = Pf("Flare", "Flare", Spr(50, 50), C<ColorPulse>(), C<SolarFlare>(f => f.explosionType = "Explosion"));
		// With 30 hull, one flare's 40 total damage destroys the mothership.
		var s = Play(typeof(Stage21), (st, b) => { Set(b, "solarFlare", flare, "flarePosition", new Vector3(-300, 0, 0), "failedDialog", Pf("Failed", "Dialog")); }, new Options { motherShipHealth = 30 });
		var ship = s.MotherShip;
		while (ship && Time.time < 10) Host.Step();   // 20 from the flare and 20 passed on by the damage point
		float t = Time.time;
		Host.Step();
		// The step after the loss pauses the game.
		Assert.Equal(GameStatus.Paused, s.Status.gameStatus);
		To(t + 2.9f); Assert.Empty(Tagged("Dialog"));
		To(t + 3.1f); Assert.Single(Tagged("Dialog"));
		To(t + 7.9f); Assert.Single(Tagged("Dialog"));
		To(t + 8.1f);
		// The failed dialog shows from 3 s to 8 s after the loss. Then the mission fails and one
		// game-over screen appears.
		Assert.Equal((GameStatus.MissionFailed, 0, 1), (s.Status.gameStatus, Tagged("Dialog").Length, Tagged("GameOver").Length));
		// Neither the dialog nor the game-over screen appears again.
		To(t + 28); Assert.Equal((0, 1), (Tagged("Dialog").Length, Tagged("GameOver").Length));
	}

	[Fact]
	public void Stage31PlacesTheArtifactAndSendsTheScienceShipThereAndBack() {
		Play(typeof(Stage31), (st, b) => Set(b, "alienArtifactPrefab", Pf("Artifact", "Artifact"), "alienArtifactPosition", new Vector3(50, -80, 0),
			"scienceShipPrefab", Pf("Science", "Science", Spr(30, 30)), "spawnTime", 2f, "spawnPoint", new Vector3(200, 0, 0),
			"movePoint", new Vector3(170, 0, 0), "waitTime", 3f));
		var artifact = GameObject.FindGameObjectWithTag("Artifact");
		Assert.Equal("(50.0, -80.0, 0.0)", artifact.transform.position.ToString());
		To(1.9f); Assert.Empty(Tagged("Science"));
		To(2.1f);
		var ship = GameObject.FindGameObjectWithTag("Science").transform;
		Assert.InRange(ship.position.x, 199, 200);
		// Spawned at 200 at 2 s, the ship halts at 175 after 5 s and waits 3 s, so it is still at
		// 175 at 9.9 s.
		To(9.9f); Assert.InRange(ship.position.x, 174.5f, 175);   // 5 units/s, halts within 5 of movePoint, waits 3 s
		// Returning at 5 units/s, it stops near 195 by about 14 s.
		To(25); Assert.InRange(ship.position.x, 195, 195.5f);     // back within 5 of its spawn point, and stays
		To(44.9f); Assert.True(artifact != null);
		To(45.2f); Assert.True(artifact == null);                 // spawnTime + waitTime + 40 s
	}

	[Fact]
	public void Stage34And35ScatterArtifacts_Stage34StealsTheEnergyAndFailsAtHalfHealth() {
		Stage s = null;
		// Stage35 runs first, so s is left holding the Stage34 stage for the checks after the
		// loop.
		foreach (var type in new[] { typeof(Stage35), typeof(Stage34) }) {
			Host.Reset(1);
			s = Play(type, (st, b) => {
				Set(b, "artifact1", Pf("A1", "Artifact"), "artifact2", Pf("A2", "Artifact"), "artifact3", Pf("A3", "Artifact"));
				if (b is Stage34) Set(b, "resourceStealTime", 4f);
			});
			var artifacts = Tagged("Artifact");
			Assert.Equal(new[] { 4, 4, 4 }, new[] { "A1", "A2", "A3" }.Select(n => artifacts.Count(a => a.name == n + "(Clone)")));
			Assert.All(artifacts, a => {
				var p = a.transform.position;
				// Each artifact sits at integer x and y in [-200, 200), with z -5.
				Assert.True(p.z == -5 && p.x == (int)p.x && p.y == (int)p.y && p.x >= -200 && p.x < 200 && p.y >= -200 && p.y < 200, p.ToString());
			});
		}
		// The 1000 starting energy is taken at the resourceStealTime of 4 s.
		To(3.9f); Assert.Equal(1000, s.StoredEnergy);
		To(4.1f); Assert.Equal(0, s.StoredEnergy);
		var hull = s.MotherShip.GetComponent<HealthAndDamage>();
		// 999 damage leaves 1001 of 2000, above half, so the mission goes on.
		hull.ApplyDamage(999); Host.Step();
		Assert.NotEqual(GameStatus.MissionFailed, s.Status.gameStatus);
		hull.ApplyDamage(1); Host.Step(); Host.Step();   // 1000 of 2000
		Assert.Equal(GameStatus.MissionFailed, s.Status.gameStatus);
		Assert.True(s.Status.IsGameOver());
	}

	[Fact]
	public void Stage41SupernovaDestroysTowersMothershipAndFightersAndEndsTheRound() {
		var o = new Options();
		o.research["Research_MotherShip_HullStrength"] = 1; o.research["Research_MotherShip_Hangar"] = 1;
		var s = Play(typeof(Stage41), (st, b) => Set(b, "superNovaPefab", Pf("Nova", "Nova"), "superNovaTime", 5f, "blastPosition", new Vector3(-300, 50, 0)), o);
		Assert.Equal(GameStatus.InBetweenLevels, s.Status.gameStatus);
		Assert.True(s.Place("Vulcan", -60, 40));
		To(4.9f); Assert.Empty(Tagged("Nova"));
		To(5.2f); Assert.Equal("(-300.0, 50.0, 0.0)", GameObject.FindGameObjectWithTag("Nova").transform.position.ToString());
		To(9.9f);
		// Hangar level 1 gives one fighter, and the mothership, tower and fighter all still stand
		// just before 10 s.
		Assert.True(s.MotherShip != null && s.Towers().Count == 1 && Tagged("Fighter").Length == 1);
		To(10.2f);   // 5 s after the blast
		Assert.True(s.MotherShip == null && s.Towers().Count == 0 && Tagged("Fighter").Length == 0);
		// About 3 s after the destruction the round is over.
		To(13.3f); Assert.True(s.Status.IsGameOver());
		Assert.True(StageUnlockSystem.IsStageUnlocked(s.BaseStage.nextLevel));   // it ends as a success
	}

	[Fact]
	public void Stage45LoadsTheCreditsFiveSecondsAfterTheMissionFails() {
		var s = Play(typeof(Stage45));
		s.MotherShip.GetComponent<HealthAndDamage>().ApplyDamage(100000);
		float t = Time.time;
		To(t + 7.8f); Assert.Null(Host.LoadedLevel);   // 3 s failing, then 5 s
		To(t + 8.3f);
		Assert.Equal("LoadingScreen", Host.LoadedLevel);
		// The credits screen is queued as the level to load after the loading screen.
		Assert.Equal("CreditsScreen", PlayerPrefs.GetString("LevelToLoad"));
	}
}
