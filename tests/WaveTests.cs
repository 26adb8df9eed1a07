using System.Linq;
using Xunit;
using UnityEngine;

public class WaveTests {
	public WaveTests() { Host.Reset(); }

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	[Fact]
	public void WavesComeFromTheQueueShipsTargetFlyAndFireAndTheEndDialogShowsOnce() {
		var s = StageScene.Build(new StageScene.Options {
			waves = new[] { StageScene.Wave(3, 450, 250, 20), StageScene.Wave(1, -450, -250, 0, "Carrier") },
			configure = st => {
				var ap = st.Prefabs["EnemyShip"].GetComponent<AttackPriority>();
				ap.scanTime = 1; ap.targets[1].targetChance = 100;   // every roll matches both entries; the last (Tower) wins
				var carrier = Host.Prefab(() => {
					var g = (GameObject)Object.Instantiate(st.Prefabs["EnemyShip"]);
					var c = g.AddComponent<CarrierSpawner>(); c.enemyShipPrefabType = "EnemyShip"; c.launchDistance = 600; c.totalSpawnCount = 2;
					return g; });
				st.Queue.queueLinks = st.Queue.queueLinks.Append(new QueueLinks { prefabType = "Carrier", prefab = carrier }).ToArray();
				st.Prefabs["EnemiesEliminatedDialog"].tag = "Dialog";
			} });
		var tower = s.Factory.BuildTower("Vulcan", new Vector3(450, 150, -6));   // unpowered: out of the mothership's node range
		var status = s.Status;
		Host.Step();
		Assert.Equal((2, 0), (status.spawnCount, status.shipCount));
		Host.Run(9.9f);
		Assert.Empty(Tagged("Enemy"));
		Host.Run(0.2f);   // first wave after spawnDelay 10: all three counted at once, popped 0.75 s apart
		Assert.Equal((1, 3, 1), (status.spawnCount, status.shipCount, Tagged("Enemy").Length));
		Host.Run(1.5f);
		var ships = Tagged("Enemy");
		Assert.Equal(3, ships.Length);
		var first = ships[0].GetComponent<EnemyShip>();
		Assert.Equal("MotherShip", first.target.tag);   // the nearest "MotherShip" (a hull damage point): the tag it starts with
		Host.Run(8);   // out of range, the lock drops; AttackPriority has switched the tag to Tower: the nearest tower is taken
		Assert.Equal(tower, first.target);
		var engine = first.GetComponent<EngineSystem>();
		Assert.Contains(tower.GetComponent<MovePathTarget>().movePathNodes, n => n.transform.position.x == engine.targetPosition.x && n.transform.position.y == engine.targetPosition.y);
		Assert.True(tower.GetComponent<HealthAndDamage>().health < 300);   // it fired on the tower
		Host.Run(10.2f);
		Assert.Equal(1, status.spawnCount);
		Host.Run(0.4f);   // second wave 20 s (nextSpawn) after the first: the carrier launches two ships once in range
		Assert.Equal((0, 6), (status.spawnCount, status.shipCount));
		Host.Run(1.6f);
		Assert.Equal(6, Tagged("Enemy").Length);
		foreach (var g in Tagged("Enemy")) g.GetComponent<HealthAndDamage>().ApplyDamage(10000);
		Host.Step();
		Assert.Equal((0, GameStatus.InBetweenLevels, 1), (status.shipCount, status.gameStatus, Tagged("Dialog").Length));
		Assert.Equal(6, s.Score.enemyShipsKilled);
		Host.Run(5.1f);
		Assert.Empty(Tagged("Dialog"));
	}
}
