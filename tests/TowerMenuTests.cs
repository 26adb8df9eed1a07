/*
 * Tests the tower menu. Scene builds a fresh stage and, in its configure callback, adds upgrade,
 * toggle, sell and destroy buttons plus two price readouts as children of the upgrade menu. It
 * then builds the tower under test (and optionally one more), waits for power and clicks each
 * tower to select it. The tests click the buttons through the GUI camera and read back price text,
 * sprite frames, stored energy and tower state. The close-sound test instead builds a lone menu
 * object in its own scene.
 */
using System;
using System.Linq;
using Xunit;
using UnityEngine;
using static StageScene;

// The tower menu. The stage scene's upgrade menu gets its buttons and price numbers here, as a scene file holds them.
public class TowerMenuTests {
	Stage stage;
	GameObject upgrade, toggle, sell, destroy, upgradePrice, sellPrice;
	public TowerMenuTests() { Host.Reset(); }

	/// <summary>Builds a tower of `type` (and one of `selectedBefore`, selected first) and selects it.</summary>
	BaseTower Scene(string type, string research = null, string selectedBefore = null) {
		// Scene resets again, on top of the constructor's reset, because the toggle test calls it
		// three times and each case needs a fresh stage.
		Host.Reset();
		var o = new Options { spawnDelay = 1e4f, startEnergy = 5000, configure = s => {
			var menu = s.MenuToggle.upgradeMenu.transform;
			var digits = Digits();
			// A null click makes a plain "Price" object with no sprite, collider or click handler.
			// A button gets a 40x40 sprite and box and names its click method. Children are placed
			// at offsets from the menu and parented to it, so they move as it slides.
			GameObject Kid(float dx, float dy, string click, params Action<GameObject>[] parts) {
				var k = Make(click ?? "Price", null, parts);
				if (click != null) { Spr(40, 40)(k); Box(40, 40)(k); k.AddComponent<TortavioGuiObject>().onClickMethodName = click; }
				k.transform.parent = menu; k.transform.position = menu.position + new Vector3(dx, dy, 0);
				return k;
			}
			upgrade = Kid(0, 0, "UpgradeButton", C<TowerMenuScreenUpdateButton>());
			toggle = Kid(50, 0, "ToggleButton", C<TowerMenuScreenToggleButton>());
			sell = Kid(100, 0, "SellButton", C<TowerMenuScreenActions>(a => a.explosionPrefabType = "Explosion"));
			destroy = Kid(150, 0, "DestroyButton", C<TowerMenuScreenActions>(a => a.explosionPrefabType = "Explosion"));
			upgradePrice = Kid(0, 40, null, C<NumberSystem>(n => n.numbersPrefab = digits), C<TowerMenuUpgradePrice>());
			sellPrice = Kid(100, 40, null, C<NumberSystem>(n => n.numbersPrefab = digits), C<TowerMenuSellPrice>());
		} };
		// The research key, such as Research_Tower_Shield, is entered in the options at level 1
		// before the stage is built.
		if (research != null) o.research[research] = 1;
		stage = Build(o);
		var tower = stage.Factory.BuildTower(type, new Vector3(80, 0, 0)).GetComponent<BaseTower>();
		var before = selectedBefore == null ? null : stage.Factory.BuildTower(selectedBefore, new Vector3(-80, 0, 0));
		Host.Run(2.5f);   // powered
		// Towers are clicked in order, the selectedBefore one first, so the tower under test ends
		// up selected. `if (t)` skips a missing selectedBefore.
		foreach (var t in new[] { before, tower.gameObject })
			if (t) { Host.ClickWorld(stage.MainCamera, t.transform.position); Host.Run(1.5f); }   // the menu has slid in
		return tower;
	}
	void Click(GameObject button) => Host.ClickWorld(stage.GuiCamera, button.transform.position);
	static int Frame(GameObject g) => g.GetComponent<PackedSprite>().curFrame;
	internal static string Text(GameObject g) => g.GetComponent<NumberSystem>().numbers.GetComponent<TextMesh>().text;
	internal static GameObject Digits() => Host.Prefab(() => Make("Digits", null, C<TextMesh>(), Rend));

	[Fact]
	public void SelectingATowerSlidesInTheUpgradeMenuToUpgradeToggleAndSell() {
		var tower = Scene("Vulcan", selectedBefore: "Harvest");   // a Harvest tower can't toggle; the Vulcan selected after it can
		var m = stage.MenuToggle;
		Assert.Equal((true, tower.gameObject, 0), (tower.GetComponent<SelectObject>().selected, m.tower, m.toggle));
		Assert.Equal((m.forwardX, m.backX, m.backX), (m.upgradeMenu.transform.position.x, m.combatMenu.transform.position.x, m.utilityMenu.transform.position.x));
		Assert.Contains(tower.transform.Cast<Transform>(), k => k.GetComponent<HighlightableObject>() && k.renderer.enabled);
		Assert.Equal(("200", 0), (Text(sellPrice), Frame(upgrade)));

		// The price shown is the one the upgrade takes, by the level reached: 1.25, 1.5, 1.75 x 200.
		foreach (var (price, sold) in new[] { (250, "150"), (300, "100"), (350, "50") }) {
			Assert.Equal(price.ToString(), Text(upgradePrice));
			// Level starts at 1. Each pass expects the sell price to fall by 50 and the upgrade
			// button's frame to equal the level the tower had before the click.
			int level = tower.hasLevel.level, energy = 0;
			Click(upgrade);
			float clicked = Time.time;
			// While the level has not risen, SystemChecks must stay false and energy records the
			// stored energy. It ends as the reading from the last frame before the rise, so the
			// next check finds the price charged on the frame the upgrade completes, about 3 s
			// after the click.
			Assert.True(TowerCombatTests.Until(() => { if (tower.hasLevel.level > level) return true; energy = stage.StoredEnergy; Assert.False(tower.SystemChecks()); return false; }, 3.2f));
			Assert.InRange(Time.time - clicked, 2.9f, 3.1f);
			Assert.Equal(energy - price, stage.StoredEnergy);
			// The readouts are read after a further 0.3 s rather than on the frame the level
			// changed.
			Host.Run(0.3f);
			Assert.Equal((sold, level), (Text(sellPrice), Frame(upgrade)));
		}
		Assert.False(upgradePrice.GetComponent<NumberSystem>().numbers.renderer.enabled);   // no upgrade past level 4

		// The toggle button starts on frame 1. 1.8 s after the click the tower is out of combat
		// mode with its systems still off. By 2.1 s its systems are back on and the button shows
		// frame 0.
		Assert.Equal(1, Frame(toggle));
		Click(toggle);
		Host.Run(1.8f);
		Assert.True(tower.combatMode == false && !tower.SystemChecks());
		Host.Run(0.3f);
		Assert.Equal(0, Frame(toggle));
		Assert.True(tower.SystemChecks());

		// Selling the level-4 Vulcan refunds 50, the last sell price shown, removes the tower at
		// once and leaves the menu's toggle field at 2.
		int left = stage.StoredEnergy;
		Click(sell);
		Assert.False(tower);
		Assert.Equal(left + 50, stage.StoredEnergy);
		Assert.Equal(2, m.toggle);
	}

	[Fact]
	public void AClosedTowerMenuStaysUntilItsCloseSoundHasPlayed() {
		// The menu object gets an AudioSource and a 0.5 s close clip. After Close() it must still
		// exist with the clip playing, and be gone once 0.5 s has run.
		TowerMenuScreenAction menu = null;
		Host.Scene(() => {
			var g = new GameObject("TowerMenu") { tag = "TowerUpdateMenu" };
			g.AddComponent<AudioSource>();
			menu = g.AddComponent<TowerMenuScreenAction>();
			(menu.openMenu, menu.closeMenu) = (Clip("Open"), Clip("Close", 0.5f));
		});
		Host.Step();
		menu.Close();
		Host.Step();
		Assert.True(menu && menu.GetComponent<AudioSource>().isPlaying);
		Host.Run(0.5f);
		Assert.False(menu);
	}

	[Fact]
	public void ToggleNeedsASupportTypeAndItsResearchAndDestroyHurtsEnemiesInItsRadius() {
		BaseTower tower = null;
		// Repair can't toggle at all, and Laser can toggle only with Research_Tower_Shield set.
		// combatMode turns false only in the allowed case. type and research ride in the compared
		// tuple so a failing case names itself.
		foreach (var (type, research, allowed) in new[] { ("Repair", null, false), ("Laser", null, false), ("Laser", "Research_Tower_Shield", true) }) {
			tower = Scene(type, research);
			Click(toggle);
			Host.Run(2.5f);
			Assert.Equal((type, research, !allowed), (type, research, tower.combatMode));
		}
		GameObject Enemy(float y) { var e = stage.Queue.Pop("EnemyShip"); e.transform.position = new Vector3(80, y, 0); return e; }
		// With the tower at (80, 0), destroying it queues the enemy 25 above it and leaves the one
		// 60 above untouched at 150.
		GameObject near = Enemy(25), away = Enemy(60);
		Click(destroy);
		Assert.False(tower);
		// The destroy makes three explosions, each within 8 units of the tower's spot.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Explosion(Clone)"
			&& Mathf.Abs(g.transform.position.x - 80) <= 8 && Mathf.Abs(g.transform.position.y) <= 8));
		Assert.True(near.GetComponent<EnemyShip>().isQueued);
		Assert.Equal(150, away.GetComponent<HealthAndDamage>().health);
		Assert.Equal(2, stage.MenuToggle.toggle);
	}
}
