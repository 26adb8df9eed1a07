using System.Linq;
using Xunit;
using UnityEngine;
using static StageScene;

public class TowerPlacementTests {
	public TowerPlacementTests() { Host.Reset(); }

	Stage s;

	void Press(GameObject b) { Host.ClickWorld(s.GuiCamera, b.transform.position); Host.Step(); }
	/// <summary>Clicks the Vulcan button and moves the shadow tower to world x,y; release = let go there.</summary>
	PackedSprite Hover(float x, float y) {
		Press(s.Button("Vulcan"));
		var p = s.ReleaseScreenPoint(x, y); Host.Mouse(p.x, p.y); Host.Step(); Host.Step();
		return GameObject.FindGameObjectWithTag("Shadow").GetComponent<PackedSprite>();
	}
	static void Release() { Host.MouseButton(true); Host.Step(); Host.MouseButton(false); Host.Step(); }
	string Shown(string name) => TowerMenuTests.Text(s.Button("Vulcan").transform.Cast<Transform>().First(k => k.name == name).gameObject);

	[Fact]
	public void VulcanButtonBuildsAConnectedTowerNextToTheMothershipAndFailedPlacementsCostNothing() {
		var digits = TowerMenuTests.Digits();
		GameObject collapse = null;
		s = Build(new Options { startEnergy = 350, configure = st => {
			st.Prefabs["ShadowTower"].tag = "Shadow";
			foreach (var (name, part) in new[] { ("Price", C<TowerButtonPrice>()), ("Count", C<TowerButtonCount>()) })
				Host.Prefab(() => Make(name, null, C<NumberSystem>(n => n.numbersPrefab = digits), part)).transform.parent = st.Prefabs["VulcanButton"].transform;
			collapse = Make("Collapse", null, At(GuiX + 400, -340), Spr(36, 36), Box(36, 36), Layer(8),
				C<TortavioGuiObject>(g => g.onClickMethodName = "ButtonPressed"), C<TowerMenuCollapseButton>());
		} });
		var ship = s.MotherShip;
		Host.Run(0.2f);
		// Default research: buttons for Vulcan and Harvest only; the Vulcan button shows price 200 and count 0.
		Assert.Equal(new[] { true, true, false, false }, new[] { "Vulcan", "Harvest", "Power", "Laser" }.Select(t => s.Button(t) != null));
		Assert.Equal(("200", "0"), (Shown("Price"), Shown("Count")));

		var shadow = Hover(400, 200);   // too far from the mothership's power node
		Assert.Equal(7, shadow.curFrame);   // the Vulcan look
		Assert.Equal(shadow.GetComponent<ShadowTower>().cannotPlaceColor, shadow.color);
		Assert.False(s.MainCamera.GetComponent<PanCamera>().canPan);
		Release();
		Assert.Null(GameObject.FindGameObjectWithTag("Shadow"));
		Assert.True(s.MainCamera.GetComponent<PanCamera>().canPan);

		shadow = Hover(0, 0);   // on the mothership
		Assert.Equal(shadow.GetComponent<ShadowTower>().cannotPlaceColor, shadow.color);
		Release();
		Assert.Empty(s.Towers());
		shadow = Hover(100, 0);   // next to the mothership
		Assert.Equal(shadow.GetComponent<ShadowTower>().canPlaceColor, shadow.color);
		Release();
		var tower = Assert.Single(s.Towers());
		Assert.Equal(("Vulcan", 200, 150), (tower.towerType, tower.GetTowerCost(), ship.StoredEnergy()));
		Assert.True(Vector3.Distance(new Vector3(100, 0, -6), tower.transform.position) < 0.01f);
		Assert.Equal("Platform1(Clone)", tower.platform.name);   // stage evolution 1
		Assert.Equal(ship.gameObject, tower.connectedPowerNode);
		Assert.Equal(1, ship.GetComponent<PowerGridNode>().connectedNodes);

		shadow = Hover(100, 0);   // on top of the new tower
		Assert.Equal(shadow.GetComponent<ShadowTower>().cannotPlaceColor, shadow.color);
		Release();
		shadow = Hover(60, 0);   // a free spot next to it in range, but 150 energy is less than 200
		Assert.Equal(shadow.GetComponent<ShadowTower>().canPlaceColor, shadow.color);
		Release();
		Assert.Null(GameObject.FindGameObjectWithTag("Shadow"));
		Assert.Equal((1, 150), (s.Towers().Count, ship.StoredEnergy()));
		Host.Run(1.1f);
		Assert.Equal("1", Shown("Count"));

		// The collapse button turns every tower button 90 degrees about y, and back; presses during a turn are ignored.
		var sprite = collapse.GetComponent<PackedSprite>();
		Press(collapse);
		Press(collapse);
		Assert.Equal((1, true), (sprite.curAnimIndex, s.Button("Vulcan").GetComponent<RotateOnY>().isRotating));
		Host.Run(1.5f);
		Assert.All(GameObject.FindGameObjectsWithTag("TowerButton"), b => Assert.Equal(270, b.transform.eulerAngles.y, 2));
		Press(collapse);
		Host.Run(1.5f);
		Assert.Equal((0, true), (sprite.curAnimIndex, sprite.paused));
		Assert.All(GameObject.FindGameObjectsWithTag("TowerButton"), b => Assert.Equal(0, b.transform.eulerAngles.y, 2));
	}
}
