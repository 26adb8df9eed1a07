/*
 * Two pooling tests on a StageScene stage. An enemy ship killed in play goes into the object queue
 * and drops out of the ship count and of target scans. It later comes back with its health, level
 * and health-bar frame reset. A single primed enemy shot is popped, flies into the mothership, and
 * can then be popped from its queue once more and no further.
 */
using System;
using UnityEngine;
using Xunit;

public class QueueTests {
	public QueueTests() { Host.Reset(); }

	[Fact]
	public void KilledEnemyShipIsQueuedAndComesBackReset() {
		var s = StageScene.Build(new StageScene.Options { spawnDelay = 1,
			waves = new[] { StageScene.Wave(1, 300, 0, 10), StageScene.Wave(1, 300, 0) } });
		Assert.True(TowerCombatTests.Until(() => GameObject.FindGameObjectWithTag("Enemy"), 30));
		var ship = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyShip>();
		var hp = ship.GetComponent<HealthAndDamage>();
		PackedSprite bar = null;
		Host.Run(0.6f);
		// The health bar's sprite is kept so that its frame can be checked again after the ship
		// comes back from the queue.
		foreach (Transform k in ship.transform) if (k.GetComponent<EnemyHealthBar>()) bar = k.GetComponent<PackedSprite>();
		ship.GetComponent<HasLevel>().LevelUp();
		hp.ApplyDamage(100);
		Host.Run(0.6f);
		Assert.Equal(2, bar.curFrame);
		Assert.Equal(1, s.Status.shipCount);
		int energy = s.StoredEnergy;
		// The ship has already taken 100 damage, and these 50 kill it; it later returns at 150
		// health. The kill adds 50 to stored energy.
		hp.ApplyDamage(50);
		Assert.True(ship.isQueued);
		Assert.Equal(0, s.Status.shipCount);
		Assert.Equal(1, s.Score.enemyShipsKilled);
		Assert.Equal(energy + 50, s.StoredEnergy);
		// A fighter launched now finds no enemy: the queued ship is out of every scan.
		var fighter = s.Queue.Pop("Fighter");
		Host.Step();
		Assert.Null(fighter.GetComponent<FindClosestTarget>().Scan());
		Assert.True(TowerCombatTests.Until(() => !ship.isQueued, 30));
		Assert.Equal(1, s.Status.shipCount);
		Assert.Equal("Enemy", ship.tag);
		Assert.Equal(150, hp.health);
		Assert.Equal(1, ship.GetComponent<HasLevel>().level);
		Assert.Equal(9, bar.curFrame);
	}

	[Fact]
	public void PrimedEnemyShotFliesToItsHitAndReturnsToItsQueue() {
		var s = StageScene.Build(new StageScene.Options { spawnDelay = 6, waves = new[] { StageScene.Wave(1, 200, 0) },
			configure = st => { var l = Array.Find(st.Queue.queueLinks, q => q.prefabType == "EnemyProjectile"); l.spawnLimit = l.primerAmount = 1; } });
		Host.Step();
		var ms = s.MotherShip.GetComponent<HealthAndDamage>();
		int full = ms.health;
		Assert.True(TowerCombatTests.Until(() => GameObject.FindGameObjectWithTag("EnemyFire"), 30));
		// The one shot, primed at load (its Start ran 6 s before), is reset when popped and flies on.
		var shot = GameObject.FindGameObjectWithTag("EnemyFire");
		while (ms.health == full) { Assert.Equal("EnemyFire", shot.tag); Host.Step(); }
		Assert.Equal(full - 11, ms.health);   // power 10 at level 1
		Assert.True(shot.GetComponent<Projectile>().isQueued);
		// After the hit the shot is back in its queue, so the first Pop returns it and a second
		// Pop finds the queue empty. An unknown type also gives null.
		Assert.Same(shot, s.Queue.Pop("EnemyProjectile"));
		Assert.Null(s.Queue.Pop("EnemyProjectile"));
		Assert.Null(s.Queue.Pop("NoSuchType"));
	}
}
