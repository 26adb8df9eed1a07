// The stage scene a level file would hold, built from blank placeholders on the engine stand-in:
// objects with the components, tags and inspector values the game's scripts read. Art is empty.
// One world unit is one pixel: both cameras are orthographic with size 384 on the 1024x768 screen.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build registers every prefab through Host.Prefab, then makes the scene objects inside Host.Scene
/// and returns a Stage whose properties look up live objects by tag on each read.
/// </summary>
public static class StageScene {
	/// <summary>
	/// Sets the order of the usage message, the tower core and top prefabs, and the tower buttons.
	/// </summary>
	public static readonly string[] TowerTypes = { "Harvest", "Laser", "Matter", "Plasma", "Power", "Repair", "Rocket", "Vulcan" };
	/// <summary>The research each tower's menu button needs (TowerMenuDisplay).</summary>
	public static readonly Dictionary<string, string> TowerResearch = new Dictionary<string, string> {
		{ "Harvest", "Research_Tower_Harvest" }, { "Power", "Research_Tower_Power" }, { "Repair", "Research_Tower_Repair" },
		{ "Vulcan", "Research_Tower_Vulcan" }, { "Rocket", "Research_Tower_Missile" }, { "Laser", "Research_Tower_Laser" },
		{ "Plasma", "Research_Tower_Plasma" }, { "Matter", "Research_Tower_Matter" } };
	/// <summary>The research a tower's support mode needs (BaseTower.researchSecondary); the others have "".</summary>
	public static readonly Dictionary<string, string> SupportResearch = new Dictionary<string, string> {
		{ "Laser", "Research_Tower_Shield" }, { "Rocket", "Research_Tower_AntMissile" }, { "Plasma", "Research_Tower_Emp" }, { "Matter", "Research_Tower_Recharge" } };
	/// <summary>Queue system prefab types (each also a key of Stage.Prefabs).</summary>
	public static readonly string[] QueueTypes = { "EnemyShip", "Fighter", "EnemyProjectile", "EnemyRocket", "VulcanProjectile",
		"ShotgunProjectile", "Rocket", "Plasma", "Emp", "Matter", "Explosion", "SmallExplosion", "Flak", "ShieldHit", "WeaponFlare" };
	/// <summary>The settings menu's buttons, by their click handlers (SettingsMenuScreenAction).</summary>
	public static readonly string[] SettingsButtons = { "SoundToggleButton", "InterfaceToggleButton", "EffectsToggleButton", "HelpButton",
		"ReplayButton", "QuitToMenuButton", "QuitGameButton", "CloseButton" };
	/// <summary>World x of the GUI camera: far from the play field, so main-camera rays never meet GUI colliders.</summary>
	public const float GuiX = 10000;
	/// <summary>
	/// Spelled-out evolutions used in TowerFactory field names: evolution 2 gives keys such as
	/// "stageTwoPlatform".
	/// </summary>
	static readonly string[] Evo = { "One", "Two", "Three", "Four" };

	public sealed class Options {
		/// <summary>
		/// Build adds this type as a component and casts it to BaseStage, so a type not derived
		/// from BaseStage fails there.
		/// </summary>
		public Type stageClass = typeof(BaseStage);        // BaseStage or a subclass (Stage11..., TutorialStage)
		public int stageEvolution = 1;                      // BaseStage.stageEvolution: picks tower/enemy art sets (1-4)
		public int requiredJumpEnergy = 6000;               // WinConditions
		public int startEnergy = 1000;                      // the mothership's stored energy at start
		public int motherShipHealth = 2000;
		/// <summary>
		/// Each entry packs a resource as x, y and amount in z; (150, 100, 20000) places 20000
		/// energy at (150, 100).
		/// </summary>
		public Vector3[] resources = { new Vector3(150, 100, 20000) };   // x, y, energy amount
		/// <summary>
		/// By default three ships spawn at (450, 250) with nextSpawn 20, and four at (-450, -250)
		/// with nextSpawn 0.
		/// </summary>
		public SpawnWaves[] waves = { Wave(3, 450, 250, 20), Wave(4, -450, -250) };
		public float spawnDelay = 10;                       // EnemySpawner: seconds before the first wave
		/// <summary>
		/// Written to PlayerPrefs after ResearchSystem.SetDefaults, so these values override the
		/// defaults.
		/// </summary>
		public Dictionary<string, int> research = new Dictionary<string, int>();   // then these PlayerPrefs
		/// <summary>Called inside the scene build, before any Awake: set inspector values (StageNN fields, prefabs...).</summary>
		public Action<Stage> configure;
	}

	/// <summary>
	/// The handle Build returns; its object fields are filled inside the scene callback of Build.
	/// </summary>
	public sealed class Stage {
		public Camera MainCamera, GuiCamera;
		public GameObject MainScreen, BGMPlayer, SettingsButton;
		public BaseStage BaseStage; public WinConditions Win;
		public GameStatus Status; public ScoreTracking Score; public TowerFactory Factory; public TortavioQueueSystem Queue;
		public TowerTracker Tracker; public TowerMenuToggle MenuToggle;
		/// <summary>Every prefab by name: queue types, "{Type}Core", "{Type}Top{evo}", "Platform{evo}", "{Type}Button", "ShadowTower", "MotherShip", "Resource"...</summary>
		public readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		/// <summary>
		/// Looked up by tag on every read, so it turns null once no object tagged MotherShip
		/// exists, and StoredEnergy then reports 0.
		/// </summary>
		public MotherShip MotherShip { get { var m = GameObject.FindGameObjectWithTag("MotherShip"); return m ? m.GetComponent<MotherShip>() : null; } }
		public int StoredEnergy { get { var m = MotherShip; return m ? m.StoredEnergy() : 0; } }
		/// <summary>The menu button of a tower type (made by TowerMenuDisplay in the first frame; null if not researched).</summary>
		public GameObject Button(string type) {
			// Returns the first TowerButton object whose TowerButtonAction has this type, so
			// duplicate buttons hide all but one.
			foreach (var b in GameObject.FindGameObjectsWithTag("TowerButton"))
				if (b.GetComponent<TowerButtonAction>().towerType == type) return b;
			return null;
		}
		/// <summary>Mouse point that releases a shadow tower at world x,y: ShadowTower puts itself at the mouse's world point plus (-20, 20).</summary>
		public Vector3 ReleaseScreenPoint(float x, float y) => Host.WorldToScreen(MainCamera, new Vector3(x + 20, y - 20, 0));
		/// <summary>A player places a tower: click its button (its TortavioGuiObject sends ButtonPressed, which starts a shadow tower),
		/// move the shadow tower to x,y, let it find its power node, then press and release. True if a tower was built.</summary>
		public bool Place(string type, float x, float y) {
			// Success is judged by the count of this type's towers going up, so the count is taken
			// before any input.
			int n = Towers(type).Count;
			// Place needs the button to exist: a null from Button throws here.
			Host.ClickWorld(GuiCamera, Button(type).transform.position);
			var p = ReleaseScreenPoint(x, y);
			// The mouse moves first and three frames run before the press, so the shadow tower can
			// follow the mouse and pick its node; one more frame after the click lets the build
			// happen.
			Host.Mouse(p.x, p.y); Host.Step(); Host.Step(); Host.Step();
			Host.Click(p.x, p.y); Host.Step();
			return Towers(type).Count > n;
		}
		public List<BaseTower> Towers(string type = null) {
			var l = new List<BaseTower>();
			// A null type returns every tower; objects tagged Tower without a BaseTower are left
			// out.
			foreach (var g in GameObject.FindGameObjectsWithTag("Tower")) { var t = g.GetComponent<BaseTower>(); if (t && (type == null || t.towerType == type)) l.Add(t); }
			return l;
		}
	}

	/// <summary>
	/// Builds one SpawnWaves holding a single ShipSpawns entry at (x, y, 0).
	/// </summary>
	public static SpawnWaves Wave(int count, float x, float y, int nextSpawn = 0, string type = "EnemyShip") =>
		new SpawnWaves { nextSpawn = nextSpawn, shipSpawns = new[] { new ShipSpawns { location = new Vector3(x, y, 0), enemyShipPrefabType = type, spawnAmount = count } } };

	// Placeholder building blocks: Make(name, tag, parts) runs each part on a new GameObject.
	public static GameObject Make(string name, string tag, params Action<GameObject>[] parts) {
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		// Parts run in the given order, so a part can use components that earlier parts added.
		foreach (var p in parts) p(g);
		return g;
	}
	/// <summary>
	/// init runs right after AddComponent, on the new component, with nothing else added in
	/// between.
	/// </summary>
	public static Action<GameObject> C<T>(Action<T> init = null) where T : Component => g => { var c = g.AddComponent<T>(); init?.Invoke(c); };
	public static Action<GameObject> At(float x, float y, float z = 0) => g => g.transform.position = new Vector3(x, y, z);
	public static Action<GameObject> Layer(int layer) => g => g.layer = layer;
	/// <summary>
	/// Sets the PackedSprite size through C, so it also adds the component.
	/// </summary>
	public static Action<GameObject> Spr(float w, float h) => C<PackedSprite>(p => p.SetSize(w, h));
	public static Action<GameObject> Box(float w, float h, float d = 10) => C<BoxCollider>(b => b.size = new Vector3(w, h, d));
	public static Action<GameObject> Sphere(float r) => C<SphereCollider>(s => s.radius = r);
	/// <summary>
	/// One shared delegate; each run adds a new Renderer to the object it is given.
	/// </summary>
	public static readonly Action<GameObject> Rend = C<Renderer>();
	/// <summary>A child object placed at offset from its parent.</summary>
	public static Action<GameObject> Kid(string name, string tag, Vector3 offset, params Action<GameObject>[] parts) => g => {
		// The parts run before the parent is set, and the world position is then set to parent
		// position plus offset, so an At among the parts is overwritten.
		var k = Make(name, tag, parts); k.transform.parent = g.transform; k.transform.position = g.transform.position + offset; };
	public static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };
	/// <summary>
	/// Starts at full health: health and maxHealth get the same value.
	/// </summary>
	static Action<GameObject> Health(int hp, bool shield = false) =>
		C<HealthAndDamage>(h => { h.health = h.maxHealth = hp; h.explosionPrefabType = "Explosion"; h.isShield = shield; });
	/// <summary>
	/// Sets the shared BaseSystem values on a friendly system, then the extra setup.
	/// </summary>
	static Action<GameObject> Sys<T>(float rate, float power, float dist, Action<T> more = null) where T : BaseSystem =>
		C<T>(x => { x.isFriendlyObject = true; x.systemRate = rate; x.systemPower = power; x.systemDistance = dist; more?.Invoke(x); });
	/// <summary>
	/// Friendly by default; the enemy ship passes false for its gun.
	/// </summary>
	static Action<GameObject> Gun(float rate, float power, float dist, string system, string shot, int speed, bool friendly = true, Action<WeaponSystem> more = null) =>
		C<WeaponSystem>(w => { w.isFriendlyObject = friendly; w.systemRate = rate; w.systemPower = power; w.systemDistance = dist;
			w.weaponSystemType = system; w.weaponPrefabType = shot; w.weaponSpeed = speed; more?.Invoke(w); });
	static AudioClipSet[] Sound(string name) => new[] { new AudioClipSet { clip = Clip(name), clipChance = 100 } };

	public static Stage Build(Options o = null) {
		o = o ?? new Options();
		// Research defaults are set first so the Options research written next wins over them.
		ResearchSystem.SetDefaults();
		foreach (var r in o.research) PlayerPrefs.SetInt(r.Key, r.Value);
		var s = new Stage();
		var P = s.Prefabs;
		// Pf stores the prefab in P under its key and names the made object by that key; parts
		// that look up P need that key registered by its own Pf call.
		GameObject Pf(string key, string tag, params Action<GameObject>[] parts) => P[key] = Host.Prefab(() => Make(key, tag, parts));

		// Effects: queued, they play their sound and go straight back to the queue.
		foreach (var t in new[] { "Explosion", "SmallExplosion", "Flak", "ShieldHit" })
			Pf(t, null, Spr(32, 32), C<TortavioQueueBehaviour>(), C<AudioPlayOnce>(a => { a.queueAfterPlay = true; a.audioClipSets = Sound(t); }));
		// Fills eight flare colour entries, each fading from white to fully transparent white.
		Pf("WeaponFlare", null, Spr(16, 16), C<ColorPulse>(), C<WeaponFlare>(w => {
			for (int i = 0; i < 8; i++) w.weaponFlareColors[i] = new WeaponFlareColors { colorStart = Color.white, colorEnd = new Color(1, 1, 1, 0) }; }));
		// Shots.
		Action<GameObject> Shot<T>(bool enemy, string flare = null) where T : Projectile => C<T>(p => {
			p.isEnemyFire = enemy; p.explosionPrefab = "SmallExplosion"; p.flakPrefab = "Flak";
			p.useWeaponFlare = flare != null; p.weaponFlareType = flare ?? ""; p.damageOverTime = new WeaponDamageParams { ticks = 3, seconds = 1 }; });
		Pf("EnemyProjectile", "EnemyFire", Spr(8, 8), Rend, Sphere(2), C<FaceTarget>(), Shot<Projectile>(true));
		Pf("EnemyRocket", "EnemyRocket", Spr(8, 8), Rend, Sphere(2), C<FaceTarget>(), Shot<Projectile>(true));
		foreach (var t in new[] { "VulcanProjectile", "Rocket", "Plasma", "Matter" })
			Pf(t, "FriendlyFire", Spr(8, 8), Rend, Sphere(2), C<FaceTarget>(), Shot<Projectile>(false, t == "VulcanProjectile" ? "WeaponFlare" : null));
		Pf("Emp", "FriendlyFire", Spr(8, 8), Rend, Sphere(2), C<FaceTarget>(), Shot<Emp>(false));
		Pf("ShotgunProjectile", "FriendlyFire", Spr(6, 6), Rend, Sphere(4), C<DumbFireProjectile>(d => {
			d.explosionPrefab = "SmallExplosion"; d.flakPrefab = "Flak"; d.despawnTime = 1.5f; d.damageOverTime = new WeaponDamageParams { ticks = 3, seconds = 1 }; }));
		// Beam prefabs carry one LineRenderer and their beam script; the systems below hold them
		// directly, and they are not in QueueTypes.
		foreach (var t in new[] { "HarvestBeam", "RepairBeam", "EmpowerBeam", "AmsBeam", "LaserBeam" })
			Pf(t, null, C<LineRenderer>(), t == "HarvestBeam" ? C<HarvestBeam>() : t == "RepairBeam" ? C<RepairBeam>() : t == "EmpowerBeam" ? C<EmpowerBeam>()
				: t == "AmsBeam" ? C<AmsBeam>() : C<LaserBeam>(l => l.damageOverTime = new WeaponDamageParams()));

		// Ships.
		for (int e = 1; e <= 4; e++) Pf("EnemyLook" + e, null, Spr(32, 32), C<SetPackedSpriteFrameRotation>(r => r.useEngineTarget = true));
		Pf("EnemyHealthBar", null, Spr(30, 4), C<EnemyHealthBar>());
		// Four looks, an energy worth of 50 and a 30 by 4 health bar 20 units above the ship.
		Pf("EnemyShip", "Enemy", Spr(32, 32), Sphere(10), C<EnemyShip>(e => {
				e.stage1Prefab = P["EnemyLook1"]; e.stage2Prefab = P["EnemyLook2"]; e.stage3Prefab = P["EnemyLook3"]; e.stage4Prefab = P["EnemyLook4"];
				e.enemyEnergyWorth = 50; e.healthBarPrefab = P["EnemyHealthBar"]; e.healthBarPosition = new Vector2(0, 20); e.healthBarSizeX = 30; e.healthBarSizeY = 4; }),
			C<HasLevel>(), C<FindClosestTarget>(f => f.targetTag = "MotherShip"),
			C<AttackPriority>(a => { a.scanTime = 5; a.targets = new[] { new AttackPriorityTarget { target = "MotherShip", targetChance = 100 },
				new AttackPriorityTarget { target = "Tower", targetChance = 30 } }; }),
			Gun(2, 10, 250, "Projectile", "EnemyProjectile", 120, false), C<EngineSystem>(en => en.speed = 40), Health(150), C<MovePathTarget>());
		// The fighter the hangar holds, with its own tag and a gun firing VulcanProjectile shots
		// at enemies.
		Pf("Fighter", "Fighter", Spr(16, 16), Sphere(6), C<FriendlyShip>(f => { f.shipType = "Fighter"; f.zLayer = -5; }), C<HasLevel>(),
			C<FindClosestTarget>(f => f.targetTag = "Enemy"), Gun(1, 8, 120, "Projectile", "VulcanProjectile", 300), C<EngineSystem>(en => en.speed = 60), Health(100));

		// Pieces shared by the mothership and the towers.
		Pf("Highlight", null, Spr(80, 60), Rend, C<HighlightableObject>());
		Pf("TowerIndicator", null, Spr(32, 32));
		Pf("TowerUpdate", null, Spr(48, 48), Rend, C<UpdateAlpha>());
		// The health bar is an empty parent with its overlay child at the same position.
		Pf("HealthBar", null, Kid("HealthBarOverlay", null, Vector3.zero, Rend, C<HealthBar>()));
		Pf("TowerShield", "Shield", Spr(100, 75), Rend, Sphere(50), Health(200, true),
			C<ShieldSystem>(x => { x.isFriendlyObject = true; x.energyDrawRate = 2; x.energyDrawAmount = 10; x.healthHealAmount = 20; }));
		// Targets PowerGrid, the tag that CreateChildTag is set to on the mothership and power
		// towers.
		Pf("ShadowTower", null, Spr(48, 48), C<FindClosestTarget>(f => f.targetTag = "PowerGrid"),
			C<ShadowTower>(t => { t.canPlaceColor = new Color(0, 1, 0, 0.5f); t.cannotPlaceColor = new Color(1, 0, 0, 0.5f); }));

		// Mothership with one module: a damage point that carries the researched turret and hangar.
		Pf("Turret", null, Spr(20, 20), C<HasLevel>(), C<FindClosestTarget>(f => f.targetTag = "Enemy"),
			Gun(1.5f, 10, 200, "Projectile", "VulcanProjectile", 300), C<AutomatedTurret>());
		Pf("Hangar", null, Spr(20, 20), C<Hangar>(h => h.fighterPrefab = P["Fighter"]));
		Pf("DamagePoint", null, C<DamagePoint>(d => d.explosionPrefabType = "Explosion"), C<MovePathTarget>());
		// The module's damage point and turret sit 40 units right, the hangar 40 left, at slightly
		// different depths.
		Pf("MotherShipModule", null, Spr(120, 80),
			C<DamagePointLocation>(d => { d.damagePointPrefab = P["DamagePoint"]; d.damagePointLocation = new Vector3(40, 0, -3); d.damagePointHealth = 300; }),
			C<TurretPointLocation>(t => { t.turretPrefab = P["Turret"]; t.turretLocation = new Vector3(40, 0, -4); }),
			C<HangarPointLocation>(h => { h.hangarPrefab = P["Hangar"]; h.hangarLocation = new Vector3(-40, 0, -4); }));
		Pf("MotherShipShield", "Shield", Spr(240, 180), Rend, Sphere(110), Health(500, true), C<Shield>());
		Pf("JumpAudio", null, C<AudioPlayOnce>(a => a.audioClipSets = Sound("Jump")));
		Pf("Jump", null, Spr(200, 200), C<JumpEffect>(j => j.jumpAudioPrefab1 = P["JumpAudio"]));
		Pf("CompleteDestruction", null, C<CompleteDestruction>(c => { c.explosionPrefab = P["Explosion"]; c.explosionCount = 8;
			c.minRange = new Vector2(-60, -40); c.maxRange = new Vector2(60, 40); }));
		// The mothership is a power node with up to 4 links in range 150, and carries a Boundary
		// child with the same 60 by 40 box.
		Pf("MotherShip", "MotherShip", Spr(120, 80), Box(60, 40), C<MotherShip>(m => {
				m.completeDestructionPrefab = P["CompleteDestruction"]; m.towerIndicatorPrefab = P["TowerIndicator"]; m.jumpPrefab = P["Jump"];
				m.shieldPrefab = P["MotherShipShield"]; m.highlightObjectPrefab = P["Highlight"];
				m.motherShipComponent = new[] { new MotherShipComponent { prefab = P["MotherShipModule"], depth = 1 } }; }),
			C<EnergyGenerator>(en => en.energyStored = o.startEnergy), Health(o.motherShipHealth), C<HasLevel>(),
			C<PowerGridNode>(n => { n.maxPowerNodes = 4; n.maxNodeRange = 150; }), C<CreateChildTag>(c => c.tagName = "PowerGrid"),
			C<SelectObject>(), C<MovePathTarget>(), Kid("Boundary", "MotherShipBoundary", new Vector3(0, 0, -10), Box(60, 40)));
		Pf("Resource", "Energy", Spr(64, 64), C<Resource>(r => r.baseEnergyAmount = 10000));

		// Towers: a core per type (BaseTower subclass and systems), platform pieces per stage evolution.
		Action<GameObject> Tw<T>(string type, int usage, Action<T> more = null) where T : BaseTower => C<T>(b => {
			b.towerType = type; b.powerUsage = usage; b.healthBarPrefab = P["HealthBar"]; b.healthBarPosition = new Vector2(0, -25);
			b.researchSecondary = SupportResearch.TryGetValue(type, out var r) ? r : "";   // the menu's mode toggle needs it (TowerMenuScreenToggleButton)
			b.highlightObjectPrefab = P["Highlight"]; b.towerUpdatePrefab = b.towerTogglePrefab = P["TowerUpdate"]; more?.Invoke(b); });
		// One shared delegate adding a weapon-facing rotation component, used by the Laser and
		// Plasma cores.
		Action<GameObject> Rot = C<SetPackedSpriteFrameRotation>(r => r.useWeaponTarget = true);
		// The type-specific parts of each core, keyed like TowerTypes; every type there must have
		// an entry or the loop below throws.
		var cores = new Dictionary<string, Action<GameObject>[]> {
			{ "Harvest", new[] { Tw<HarvestTower>("Harvest", 5), Sys<HarvestSystem>(5, 200, 150, h => h.harvestBeamPrefab = P["HarvestBeam"]) } },
			{ "Vulcan", new[] { Tw<VulcanTower>("Vulcan", 10), Gun(1, 10, 200, "Vulcan", "VulcanProjectile", 300, true, w => w.isVulcanTower = true),
				Sys<ShotgunSystem>(2, 10, 0, x => { x.weaponPrefabType = "ShotgunProjectile"; x.weaponSpeed = 150; x.shotgunBursts = 8; }) } },
			{ "Laser", new[] { Tw<LaserTower>("Laser", 20, l => l.shieldStage1Prefab = l.shieldStage2Prefab = l.shieldStage3Prefab = l.shieldStage4Prefab = P["TowerShield"]),
				Gun(2, 40, 200, "Laser", null, 0, true, w => { w.isLaserTower = true; w.laserBeamPrefab = P["LaserBeam"]; }), Rot } },
			{ "Rocket", new[] { Tw<RocketTower>("Rocket", 15), Gun(3, 60, 250, "Rocket", "Rocket", 150, true, w => w.isMissileTower = true),
				Sys<AntiMissileSystem>(1, 0, 250, a => a.amsBeamPrefab = P["AmsBeam"]) } },
			{ "Plasma", new[] { Tw<PlasmaTower>("Plasma", 20, p => { p.weaponPrefabType = "Plasma"; p.weaponSpeed = 200; p.weaponRate = 2;
					p.empWeaponPrefabType = "Emp"; p.empWeaponSpeed = 150; p.empWeaponRate = 3; }),
				Gun(2, 50, 200, "Plasma", "Plasma", 200, true, w => w.isPlasmaTower = true), Rot } },
			{ "Matter", new[] { Tw<MatterTower>("Matter", 25), Gun(3, 80, 200, "Projectile", "Matter", 150, true, w => w.isMatterTower = true),
				Sys<EmpowerSystem>(3, 20, 150, x => x.empowerBeamPrefab = P["EmpowerBeam"]) } },
			{ "Repair", new[] { Tw<RepairTower>("Repair", 10), Sys<RepairSystem>(2, 20, 150, x => x.repairBeamPrefab = P["RepairBeam"]),
				C<FindClosestRepairTarget>(f => f.targetTag = "Tower") } },
			{ "Power", new[] { Tw<PowerTower>("Power", 0, p => p.tower1IndicatorPrefab = p.tower2IndicatorPrefab = p.tower3IndicatorPrefab = p.tower4IndicatorPrefab = P["TowerIndicator"]),
				C<PowerGridNode>(n => { n.maxPowerNodes = 3; n.maxNodeRange = 150; }), C<CreateChildTag>(c => c.tagName = "PowerGrid") } } };
		// Keys are names of public TowerFactory fields, set by reflection in the scene; a key with
		// no such field makes GetField return null and SetValue throw.
		var factoryFields = new Dictionary<string, GameObject>();
		foreach (var t in TowerTypes) {
			// Parts every tower core gets, before its type's own parts.
			var parts = new List<Action<GameObject>> { Spr(40, 40), Box(30, 30), C<HasLevel>(), Health(300), C<FindClosestTarget>(),
				C<TowerMenuActions>(), C<SelectObject>(), C<MovePathTarget>() };
			parts.AddRange(cores[t]);
			// "Laser" gives the factory field "laserCore" and the prefab key "LaserCore", tagged
			// Tower.
			factoryFields[char.ToLower(t[0]) + t.Substring(1) + "Core"] = Pf(t + "Core", "Tower", parts.ToArray());
			for (int e = 1; e <= 4; e++)   // MatterTower finds its turret child by the name "Matter(Clone)"
				(factoryFields["stage" + Evo[e - 1] + t + "Top"] = Pf(t + "Top" + e, null, Spr(48, 48),
					t == "Matter" ? C<SetPackedSpriteFrameRotation>(r => { r.isTower = true; r.useWeaponTarget = true; }) : g => { })).name = t;
		}
		// Platform, mode light and level light prefabs for each evolution, stored as
		// stage{Evo}Platform... fields.
		for (int e = 1; e <= 4; e++) {
			factoryFields["stage" + Evo[e - 1] + "Platform"] = Pf("Platform" + e, null, Spr(48, 48));
			factoryFields["stage" + Evo[e - 1] + "PlatformModeLights"] = Pf("ModeLights" + e, null, Spr(48, 48), Rend);
			factoryFields["stage" + Evo[e - 1] + "PlatformLevelLights"] = Pf("LevelLights" + e, null, Spr(48, 48), Rend);
		}
		foreach (var t in TowerTypes)
			Pf(t + "Button", "TowerButton", Spr(36, 36), Box(36, 36), Layer(8), C<TowerButtonAction>(b => { b.towerType = t; b.shadowTowerPrefab = P["ShadowTower"]; }),
				C<TortavioGuiObject>(g => g.onClickMethodName = "ButtonPressed"), C<RotateOnY>(r => r.rotationDelay = 0.1f));
		Pf("EnemiesEliminatedDialog", null); Pf("GameOverScreen", "GameOver"); Pf("AudioChannel", null, C<AudioSource>());

		// The settings menu the HUD's settings button opens: options, its eight buttons, and the help its help button shows.
		Action<GameObject> Btn(string click) => g => { Spr(40, 40)(g); Box(40, 40)(g); C<TortavioGuiObject>(t => t.onClickMethodName = click)(g); };
		Pf("SettingsOptions", null); Pf("TowerHelp", null); Pf("MotherShipHelp", null);
		// The help screen sits on the GUI side of the world with two buttons 50 units left and
		// right.
		Pf("HelpScreen", null, At(GuiX, 100), C<HelpScreen>(h => { h.towerHelpPrefab = P["TowerHelp"]; h.motherShipHelpPrefab = P["MotherShipHelp"]; }),
			Kid("TowerHelpButton", null, new Vector3(-50, 0), Btn("TowerHelpButton"), C<HelpScreenActions>()),
			Kid("MotherShipHelpButton", null, new Vector3(50, 0), Btn("MotherShipHelpButton"), C<HelpScreenActions>()));
		var settings = new List<Action<GameObject>> { At(GuiX, 0), C<SettingsMenuScreen>(m => m.optionsPrefab = P["SettingsOptions"]) };
		for (int i = 0; i < SettingsButtons.Length; i++) {
			// The loop variable is copied because C# shares one for-loop variable across
			// iterations; lambdas capturing i would all see 8 when they run.
			int k = i;
			// Buttons are spaced 50 apart: index 0 at -175 and index 7 at 175.
			settings.Add(Kid(SettingsButtons[k], null, new Vector3(50 * k - 175, 0), Btn(SettingsButtons[k]), C<SettingsMenuScreenAction>(a => {
				// The first three buttons in SettingsButtons are flagged as sound, interface
				// toggle and effects toggle.
				a.isSoundButton = k == 0; a.isToggleButton = k == 1; a.isToggleEffectsbutton = k == 2; a.helpPrefab = P["HelpScreen"]; })));
		}
		Pf("SettingsMenu", "SettingsMenu", settings.ToArray());

		Host.Scene(() => {
			var links = new List<QueueLinks>();
			// Each QueueTypes name must be a key in P, since it is read here directly.
			foreach (var t in QueueTypes) links.Add(new QueueLinks { prefabType = t, prefab = P[t] });
			// GameStatus and the queue system go on the camera tagged MainCamera because
			// TortavioBehaviour.Awake reads them from Camera.main.
			var cam = Make("Main Camera", "MainCamera", At(0, 0, -100), C<Camera>(c => c.orthographicSize = 384),
				C<GameStatus>(g => { g.enemiesEliminatedDialog = P["EnemiesEliminatedDialog"]; g.gameOverScreenPrefab = P["GameOverScreen"]; }),
				C<ScoreTracking>(), C<TowerFactory>(f => { foreach (var kv in factoryFields) typeof(TowerFactory).GetField(kv.Key).SetValue(f, kv.Value); }),
				C<TortavioQueueSystem>(q => q.queueLinks = links.ToArray()), C<TortavioAudioManager>(a => a.audioChannelPrefab = P["AudioChannel"]),
				C<PanCamera>(p => { p.levelXLimit = 400; p.levelYLimit = 300; p.panSpeed = 1; }),
				C<FontFactory>(f => { f.font1 = new Font(); f.font2 = new Font(); f.font3 = new Font();
					f.material1 = new Material(); f.material2 = new Material(); f.material3 = new Material(); }));
			// Both cameras have size 384; the GUI camera sits at GuiX.
			var gui = Make("GUI Camera", "GuiCamera", At(GuiX, 0, -100), C<Camera>(c => c.orthographicSize = 384), C<TowerTracker>());
			s.BGMPlayer = Make("BGM Player", "BGMPlayer", C<AudioSource>(),
				C<TortavioBGMManager>(b => { b.defaultTrack = Clip("DefaultTrack", 120); b.stageTracks = new[] { Clip("StageTrack1", 120), Clip("StageTrack2", 120) }; }));
			// HUD: the utility and combat rows of tower buttons (made for researched towers only), and the upgrade menu parked aside.
			float fx = GuiX - 480;
			var screen = Make("MainScreen", "MainScreen", At(GuiX, 0), C<MainScreenSetPosition>(m => m.positionTwoY = 630));   // the interface toggle puts the HUD at the top
			// Near the bottom-right corner, x +460 and y -340 from the screen centre, made a child
			// of the HUD below.
			s.SettingsButton = Make("SettingsButton", null, At(GuiX + 460, -340), Btn("SettingsButton"), Layer(8),
				C<SettingsButtonActions>(b => b.settingsMenuPrefab = P["SettingsMenu"]));
			s.SettingsButton.transform.parent = screen.transform;
			GameObject Menu(string name, float x, float y, bool utility, bool combat) {
				// Every display gets all eight button prefabs; the utility and combat flags choose
				// which row it shows.
				var m = Make(name, null, At(x, y), C<TowerMenuDisplay>(d => { d.isUtilitySet = utility; d.isCombatSet = combat; d.leftOffset = 0; d.buttonOffset = 44;
					d.harvestTowerButton = P["HarvestButton"]; d.powerTowerButton = P["PowerButton"]; d.repairTowerButton = P["RepairButton"];
					d.vulcanTowerButton = P["VulcanButton"]; d.missileTowerButton = P["RocketButton"]; d.laserTowerButton = P["LaserButton"];
					d.plasmaTowerButton = P["PlasmaButton"]; d.matterTowerButton = P["MatterButton"]; }));
				m.transform.parent = screen.transform;
				return m;
			}
			// The utility row is at -340 and the combat row 50 units above it.
			var utilityMenu = Menu("UtilityMenu", fx, -340, true, false);
			var combatMenu = Menu("CombatMenu", fx, -290, false, true);
			// The upgrade menu waits 300 units left of the rows; forwardX and backX give the
			// toggle both x positions.
			var upgradeMenu = Make("UpgradeMenu", null, At(fx - 300, -340));
			upgradeMenu.transform.parent = screen.transform;
			var toggle = screen.AddComponent<TowerMenuToggle>();
			toggle.combatMenu = combatMenu; toggle.utilityMenu = utilityMenu; toggle.upgradeMenu = upgradeMenu; toggle.forwardX = fx; toggle.backX = fx - 300;

			var stage = Make("Stage", "Stage");
			// The stage class is known only at run time, so the generic AddComponent is made for
			// it by reflection.
			var bs = (BaseStage)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(o.stageClass).Invoke(stage, null);
			bs.motherShipPrefab = P["MotherShip"].GetComponent<MotherShip>();
			foreach (var f in o.stageClass.GetFields())   // StageNN lists start empty; configure fills what a test needs
				if (f.FieldType.IsArray && f.GetValue(bs) == null) f.SetValue(bs, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			// Fixed level names for the current and next level.
			bs.stageEvolution = o.stageEvolution; bs.thisLevel = "Stage1-1"; bs.nextLevel = "Stage1-2";
			var res = new List<StageResources>();
			// The amount in z is cast to int, so 20000.9 becomes 20000.
			foreach (var r in o.resources) res.Add(new StageResources { resourcePrefab = P["Resource"], position = new Vector2(r.x, r.y), resourceAmount = (int)r.z });
			bs.stageResources = res.ToArray();
			stage.AddComponent<WinConditions>().requiredJumpEnergy = o.requiredJumpEnergy;
			var spawner = stage.AddComponent<EnemySpawner>();
			// Waves and delay come straight from Options, with no copy.
			spawner.spawnWaves = o.waves; spawner.spawnDelay = o.spawnDelay;

			// Fills the handle from the objects just made, so tests reach components without tag
			// lookups.
			s.MainCamera = cam.GetComponent<Camera>(); s.GuiCamera = gui.GetComponent<Camera>(); s.MainScreen = screen;
			s.BaseStage = bs; s.Win = stage.GetComponent<WinConditions>(); s.Status = cam.GetComponent<GameStatus>();
			s.Score = cam.GetComponent<ScoreTracking>(); s.Factory = cam.GetComponent<TowerFactory>(); s.Queue = cam.GetComponent<TortavioQueueSystem>();
			s.Tracker = gui.GetComponent<TowerTracker>(); s.MenuToggle = toggle;
			// configure runs after every scene object and the handle fields exist, so it can
			// change any of them.
			o.configure?.Invoke(s);
		});
		return s;
	}
}
