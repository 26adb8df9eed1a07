using System;
using System.Linq;
using Xunit;
using UnityEngine;

// Towers fighting, on the stage scene; enemies come from the queue system and hold still (speed 0).
public class TowerCombatTests {
	StageScene.Stage stage;

	void Build(Action<StageScene.Stage> configure = null, int enemyHp = 5000) {
		Host.Reset();
		stage = StageScene.Build(new StageScene.Options { spawnDelay = 1e4f, configure = s => {
			var e = s.Prefabs["EnemyShip"];
			e.GetComponent<EngineSystem>().speed = 0;
			Hp(e).health = Hp(e).maxHealth = enemyHp;
			configure?.Invoke(s); } });
		Host.Step();
	}
	BaseTower Tower(string type, float x, float y, bool combat = true) {
		var t = stage.Factory.BuildTower(type, new Vector3(x, y, 0)).GetComponent<BaseTower>();
		Host.Step();
		if (!combat) t.SetCombatMode(false, null);
		return t;
	}
	GameObject Enemy(float x, float y) {
		var e = stage.Queue.Pop("EnemyShip");
		e.transform.position = new Vector3(x, y, 0);
		return e;
	}
	static HealthAndDamage Hp(Component c) => c.GetComponent<HealthAndDamage>();
	static HealthAndDamage Hp(GameObject g) => g.GetComponent<HealthAndDamage>();
	internal static bool Until(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done(); t += Host.FrameLength) Host.Step();
		return done();
	}
	// an effect popped from the queue and not yet parked again (it plays and parks on its first frame)
	static Vector3 Fx(string name) => GameObject.FindGameObjectsWithTag("Untagged").First(g => g.name == name + "(Clone)" && g.transform.position.x < 1e4).transform.position;

	[Fact]
	public void EveryTowerTypeFiresAtTheNearestEnemyInRange() {
		// first hit = power + power/8 at level 1 (Vulcan fires four 11s, the laser a beam, the rest queued shots)
		foreach (var (type, hit) in new[] { ("Vulcan", 11), ("Laser", 45), ("Rocket", 67), ("Plasma", 56), ("Matter", 90) }) {
			Build();
			var tower = Tower(type, 80, 0);
			GameObject near = Enemy(80, 120), far = Enemy(80, -180);
			Assert.True(Until(() => Hp(near).health < 5000, 8), type);
			Assert.Equal((near, 5000 - hit, 5000), (tower.GetComponent<WeaponSystem>().target, Hp(near).health, Hp(far).health));
		}
		// missile research 2 halves the rocket's 2.9 s between shots
		Build();
		PlayerPrefs.SetInt("Research_Tower_Missile", 2);
		Tower("Rocket", 80, 0);
		var e = Enemy(80, 120);
		Assert.True(Until(() => Hp(e).health < 5000, 8));
		(float first, int hp) = (Time.time, Hp(e).health);
		Assert.True(Until(() => Hp(e).health < hp, 8));
		Assert.InRange(Time.time - first, 1.35f, 1.55f);
	}

	[Fact]
	public void ShotsCanBurstIntoFlakOrDamageOverTime() {
		Build(s => { s.Prefabs["Rocket"].GetComponent<Projectile>().flakChance = 100; s.Prefabs["Matter"].GetComponent<Projectile>().doesDamageOverTime = true; });
		Tower("Rocket", 80, 0); Tower("Matter", -80, 0);
		GameObject a = Enemy(80, 200), b = Enemy(-80, 120);
		// the rocket bursts into flak 0.2-0.75 s out, short of its target, and goes back to the queue
		GameObject rocket = null;
		Assert.True(Until(() => (rocket = GameObject.FindGameObjectsWithTag("FriendlyFire").FirstOrDefault(g => g.name == "Rocket(Clone)")) != null, 5));
		Assert.True(Until(() => rocket.GetComponent<Projectile>().isQueued, 1));
		Assert.InRange(Fx("Flak").y, 25, 120);
		Assert.Equal(5000, Hp(a).health);
		// the matter shot's damage comes in 3 ticks of 90, one second apart
		Assert.True(Until(() => Hp(b).health < 5000, 10));
		Assert.Equal(4910, Hp(b).health);
		Host.Run(1); Assert.Equal(4820, Hp(b).health);
		Host.Run(1); Assert.Equal(4730, Hp(b).health);
		// the next shot (the same pooled one) ticks again; a tick due after the ship went back to its queue does nothing
		Assert.True(Until(() => Hp(b).health < 4730, 5));
		Host.Run(1); Assert.Equal(4550, Hp(b).health);
		b.GetComponent<EnemyShip>().DestroyToQueue(false);
		Host.Run(2); Assert.Equal(4550, Hp(b).health);
	}

	[Fact]
	public void SupportModesShotgunShieldAntiMissileEmpAndEmpower() {
		// Vulcan: the shotgun rings the tower with 8 shots, straight up among them; the gun stays silent
		Build();
		var t = Tower("Vulcan", 80, 0, false);
		var e = Enemy(80, 100);
		Assert.True(Until(() => Hp(e).health < 5000, 8));
		Assert.Equal(4989, Hp(e).health);
		Assert.Null(t.GetComponent<WeaponSystem>().target);

		// Laser: the shield (radius half the range) takes the enemy's shots at the mothership
		Build(s => s.Prefabs["EnemyShip"].GetComponent<WeaponSystem>().systemPower = 100);
		t = Tower("Laser", 80, 0, false);
		Enemy(200, 0);
		var shield = Hp(t.GetComponent<LaserTower>().shieldSystem);
		Assert.True(Until(() => shield.health < 200, 10));
		Assert.True(shield.collider.enabled);
		Assert.Equal(2000, Hp(stage.MotherShip).health);

		// Rocket, toggled after its first hit: its gun stops and anti-missile beams send enemy rockets back to the queue
		// before they arrive at the mothership or the tower; back in combat mode, the reverse
		Build(s => { var w = s.Prefabs["EnemyShip"].GetComponent<WeaponSystem>(); w.weaponPrefabType = "EnemyRocket"; w.weaponSpeed = 60; });
		t = Tower("Rocket", 80, 0);
		e = Enemy(200, 0);
		int Hit() => Hp(stage.MotherShip).health + Hp(t).health;
		Assert.True(Until(() => Hp(e).health < 5000, 8));
		t.SetCombatMode(false, null);
		Host.Run(5);
		var (enemyHp, hit) = (Hp(e).health, Hit());
		Host.Run(15);
		Assert.Equal((enemyHp, hit), (Hp(e).health, Hit()));
		t.SetCombatMode(true, null);
		Host.Run(15);
		Assert.True(Hp(e).health < enemyHp && Hit() < hit);

		// Plasma: EMP rounds stop the enemy's weapon and engine
		Build();
		Tower("Plasma", 80, 0, false);
		e = Enemy(80, 120);
		Assert.True(Until(() => e.GetComponent<WeaponSystem>().isBeingEMPed, 10));
		Assert.True(e.GetComponent<EngineSystem>().isBeingEMPed);

		// Matter, toggled after its first hit: its gun stops and the empower beam adds 22 to the next shot of the nearest
		// tower, a Vulcan out of the enemy's reach; back in combat mode, the reverse
		Build();
		t = Tower("Matter", 80, 0);
		Tower("Vulcan", 40, -120);
		e = Enemy(80, 150);
		Assert.True(Until(() => Hp(e).health < 5000, 8));
		t.SetCombatMode(false, null);
		Host.Run(3);
		enemyHp = Hp(e).health;
		Host.Run(5);
		Assert.Equal(enemyHp, Hp(e).health);
		e.transform.position = new Vector3(40, -300, 0);   // in the Vulcan's range only
		Assert.True(Until(() => Hp(e).health < enemyHp, 8));
		Assert.Equal(enemyHp - 11 - 22, Hp(e).health);
		t.SetCombatMode(true, null);
		Host.Run(5);   // the toggle, and the bonus given meanwhile is spent
		var hits = new System.Collections.Generic.List<int>();
		for (int i = 0, last = Hp(e).health; i < 180; i++, last = Hp(e).health) { Host.Step(); if (Hp(e).health < last) hits.Add(last - Hp(e).health); }
		Assert.True(hits.Count > 10);
		Assert.All(hits, h => Assert.Equal(11, h));
		e.transform.position = new Vector3(80, 150, 0);   // in the Matter's range only: its gun fires again
		enemyHp = Hp(e).health;
		Assert.True(Until(() => Hp(e).health < enemyHp, 8));
	}

	[Fact]
	public void RepairHealsTheMostDamagedTower() {
		Build();
		Tower("Repair", 80, 0);
		BaseTower near = Tower("Vulcan", 80, 40), far = Tower("Laser", 40, -100);
		Hp(near).ApplyDamage(50); Hp(far).ApplyDamage(100);
		Assert.True(Until(() => Hp(far).health > 200, 8));
		Assert.Equal((250, 222), (Hp(near).health, Hp(far).health));
	}

	[Fact]
	public void DestroyedThingsExplodeAndEnemiesReturnToTheQueue() {
		Build(enemyHp: 150);
		var tower = Tower("Matter", 80, 0);
		var e = Enemy(80, 120);
		int energy = 0;
		Assert.True(Until(() => { if (e.GetComponent<EnemyShip>().isQueued) return true; energy = stage.StoredEnergy; return false; }, 10));
		Assert.Equal(new Vector3(80, 120, 0).ToString(), Fx("Explosion").ToString());
		Assert.Equal(("Untagged", energy + 50, 1), (e.tag, stage.StoredEnergy, stage.Score.enemyShipsKilled));
		var again = stage.Queue.Pop("EnemyShip");
		Host.Step();   // the explosion plays and parks
		Assert.Equal((e, 150), (again, Hp(again).health));

		Hp(tower).ApplyDamage(300);
		Assert.Equal(new Vector3(80, 0, 0).ToString(), Fx("Explosion").ToString());
		Host.Step();
		Assert.False(tower);
		Assert.Equal((0, 1), (stage.Tracker.matterCount, stage.Score.towersLost));
	}
}
