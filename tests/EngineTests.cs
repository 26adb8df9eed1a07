using UnityEngine;
using Xunit;
using static ProfileAndMenuTests;

public class EngineTests {
	public EngineTests() { Host.Reset(); }

	[Fact]
	public void UpdateAlphaChainWaitsOnScaledTime() {
		UpdateAlpha fade = null;
		Host.Scene(() => {
			var g = new GameObject("Fade");
			g.AddComponent<Renderer>();
			fade = g.AddComponent<UpdateAlpha>();
			fade.totalTime = 1; fade.updateTick = 0.25f;
		});
		Material m = fade.renderer.material;
		// With time frozen, two seconds pass without the cutoff moving, which shows the fade's
		// waits go by scaled time.
		Time.timeScale = 0;
		Host.Run(2);
		Assert.Equal(0, m.GetFloat("_Cutoff"));
		Time.timeScale = 1;
		// At 0.3 s the cutoff reads 1 and at 0.8 s it reads 0.5; by 1.1 s, past totalTime 1, the
		// object is gone.
		Host.Run(0.3f);
		Assert.Equal(1, m.GetFloat("_Cutoff"));
		Host.Run(0.5f);
		Assert.Equal(0.5f, m.GetFloat("_Cutoff"));
		Assert.True(fade);
		Host.Run(0.3f);
		Assert.False(fade);
	}

	[Fact]
	public void InstantiatedStageCopiesItsHierarchyAndAwakes() {
		GameObject res = Host.Prefab(() => { var g = new GameObject("Ore") { tag = "Energy" }; g.AddComponent<Resource>(); return g; });
		MotherShip ship = null;
		GameObject stage = Host.Prefab(() => {
			var s = new GameObject("MotherShip") { tag = "MotherShip" };
			ship = s.AddComponent<MotherShip>();
			ship.motherShipComponent = new[] { new MotherShipComponent { depth = 3 } };
			ship.towerIndicator = new GameObject("Indicator");
			ship.towerIndicator.transform.parent = s.transform;
			var g = new GameObject("Stage");
			var b = g.AddComponent<BaseStage>();
			b.motherShipPrefab = ship; b.stageEvolution = 2; b.stageDialogs = new StageDialogs[0];
			b.stageResources = new[] { new StageResources { resourcePrefab = res, position = new Vector2(10, -3), resourceAmount = 500 } };
			return g;
		});
		Host.Scene(() => Cam("MainCamera").gameObject.AddComponent<ScoreTracking>());
		var copy = (GameObject)Object.Instantiate(stage);
		Assert.Equal("Stage(Clone)", copy.name);
		Assert.Equal(2, PlayerPrefs.GetInt("StageEvolution"));
		GameObject ore = GameObject.FindGameObjectWithTag("Energy");
		// The prefab Ore sits at the origin, so an ore found at (10, -3, 5) can only be the one
		// the stage spawned.
		Assert.Equal(new Vector3(10, -3, 5), ore.transform.position);
		Assert.Equal(500, ore.GetComponent<Resource>().baseEnergyAmount);
		BaseStage b2 = copy.GetComponent<BaseStage>();
		// Serializable class elements inside arrays are copied, not shared, yet keep their field
		// values.
		Assert.NotSame(stage.GetComponent<BaseStage>().stageResources[0], b2.stageResources[0]);
		Assert.Equal(500, b2.stageResources[0].resourceAmount);
		MotherShip m = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
		Assert.Equal("MotherShip(Clone)", m.name);
		Assert.NotSame(ship.motherShipComponent[0], m.motherShipComponent[0]);
		Assert.Equal(3, m.motherShipComponent[0].depth);
		// A reference to an object inside the copied hierarchy points at its copy, so the
		// indicator's parent is the clone's transform.
		Assert.Same(m.transform, m.towerIndicator.transform.parent);
	}

	[Fact]
	public void GuiObjectClickGoesThroughCameraRaycast() {
		Camera cam = null; TortavioGuiObject button = null;
		Host.Scene(() => {
			cam = Cam();
			var g = new GameObject("Button");
			g.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
			button = g.AddComponent<TortavioGuiObject>();
			button.onClickMethodName = "ToggleVisibility";
		});
		// (3, 0, 0) misses the 2 by 2 box around the origin and leaves the button visible; (0.8,
		// -0.8) hits it and toggles it off.
		Host.ClickWorld(cam, new Vector3(3, 0, 0));
		Assert.True(button.isVisible);
		Host.ClickWorld(cam, new Vector3(0.8f, -0.8f, 0));
		Assert.False(button.isVisible);
	}

	[Fact]
	public void ProjectileTriggerDamagesEnemyOnce() {
		DumbFireProjectile shot = null; HealthAndDamage enemy = null;
		Host.Scene(() => {
			Cam("MainCamera").gameObject.AddComponent<TortavioQueueSystem>().queueLinks = new QueueLinks[0];
			var e = new GameObject("Enemy") { tag = "Enemy" };
			e.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			enemy = e.AddComponent<HealthAndDamage>();
			enemy.health = enemy.maxHealth = 10;
			var p = new GameObject("Shot");
			p.transform.position = new Vector3(-5, 0, 0);
			p.AddComponent<BoxCollider>();
			shot = p.AddComponent<DumbFireProjectile>();
			shot.damage = 3; shot.moveVector = new Vector3(30, 0, 0);
		});
		// At 30 units a second from x -5, the shot crosses the enemy's box within the second, and
		// health 10 - 3 = 7 shows the hit landed only once.
		Host.Run(1);
		Assert.Equal(7, enemy.health);
		Assert.True(shot.isQueued);
	}
}
