using System.Linq;
using Xunit;
using UnityEngine;
using static StageScene;

public class EnergyTests {
	public EnergyTests() { Host.Reset(); }

	[Fact]
	public void GeneratorGridAndHarvestMoveEnergyAndTheHudShowsIt() {
		var s = Build(new Options { waves = new SpawnWaves[0], resources = new[] { new Vector3(150, 100, 300) },
			research = { { "Research_Tower_Solar", 1 } }, configure = st => {
				var m = st.Prefabs["MotherShip"];   // ticks at 2.5 s steps stay clear of the 1 s averaging
				m.GetComponent<EnergyGenerator>().energyOutRate = m.GetComponent<PowerGridNode>().energyDrawRate = 2.5f;
				st.Prefabs["VulcanCore"].GetComponent<BaseTower>().powerUsage = 5000;   // more than the mothership holds
			} });
		var harvest = s.Factory.BuildTower("Harvest", new Vector3(100, 50, -6)).GetComponent<BaseTower>();
		var vulcan = s.Factory.BuildTower("Vulcan", new Vector3(-100, -50, -6)).GetComponent<BaseTower>();
		var resource = GameObject.FindGameObjectWithTag("Energy").GetComponent<Resource>();
		var ship = s.MotherShip;
		ship.GetComponent<HealthAndDamage>().ApplyDamage(500);
		Host.Run(0.5f);
		var digits = TowerMenuTests.Digits();
		GameObject[] numbers = null, needles = null;
		Host.Scene(() => {
			numbers = new[] { C<EnergyNumberUpdate>(), C<EnergyInAverageUpdate>(), C<EnergyOutAverageUpdate>(), C<MothershipHealth>(), C<GameTimeNumberUpdate>() }
				.Select(c => Make("Number", null, C<NumberSystem>(n => n.numbersPrefab = digits), c)).ToArray();
			needles = new[] { C<MothershipEnergyNeedle>(), C<MothershipEnergyInNeedle>(n => n.energyMax = 360), C<MothershipEnergyOutNeedle>(n => n.energyMax = 360),
				C<MothershipHealthNeedle>(), C<MothershipEnergyTargetGlowNeedle>() }.Select(c => Make("Needle", null, c)).ToArray();
		});
		Host.Run(3.1f);
		// At 2.5 s: 100 produced, 5 paid for the harvest tower; the vulcan's 5000 can't be paid, so it is unpowered and holds fire.
		Assert.Equal((1095, 50, 2), (ship.StoredEnergy(), ship.EnergyInAverage(), ship.EnergyOutAverage()));
		Assert.Equal((true, false, false), (harvest.IsPowered(), vulcan.IsPowered(), vulcan.GetComponent<WeaponSystem>().canFire));
		Assert.Equal(new[] { "1095", "50", "2", "1500", "3" }, numbers.Select(TowerMenuTests.Text));
		// Stored 1095 of 125% of the 5000 jump energy; in/out needles average with their last angle; health 75%; the target mark at 288.
		var angles = new[] { 360 - 1095 * 360 / (s.Win.requiredJumpEnergy * 1.25f), 360 - 25, 360 - 1, 270, 72 };
		for (int i = 0; i < 5; i++) Assert.Equal(angles[i], needles[i].transform.eulerAngles.z, 2);
		Host.Run(1);
		Assert.Equal((25, 1), (ship.EnergyInAverage(), ship.EnergyOutAverage()));
		Host.Run(1);   // 4.93 s: 281 harvested (power 200 at level 1 with harvest research) and 50 solar; 5.03 s: +100 -5
		Assert.Equal((1521, 19), (ship.StoredEnergy(), resource.baseEnergyAmount));
		Host.Run(4.9f);   // 9.83 s: the last 19 and 50 solar; 10.03 s: +100 -5, and the empty resource is removed
		Assert.Equal(1780, ship.StoredEnergy());
		Assert.False(resource);
		Host.Run(4.4f);   // 12.53 s: +100 -5; 14.73 s: solar alone
		Assert.Equal(1925, ship.StoredEnergy());
	}
}
