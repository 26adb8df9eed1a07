/*
 * Shared behaviour for placed towers. Start creates a hidden highlight child and a health bar,
 * registers the tower with the tracker and the score counter, and starts a power search loop.
 * SystemChecks combines three conditions that subclasses poll before letting their systems act:
 * the tower is not toggling mode, it is powered and it is not upgrading. Upgrade and SetCombatMode
 * each run a timed coroutine that sets a busy flag, waits, updates the platform sprites and then
 * invokes the caller's callback. OnDestroy undoes the tracking and the power node link.
 */
using System.Collections;
using UnityEngine;
using System;

public class BaseTower : TortavioBehaviour {
	public GameObject towerUpdatePrefab;
	public GameObject towerTogglePrefab;
	public GameObject highlightObjectPrefab;
	
	private GameObject highlightObject;
	
	[HideInInspector]
	public GameObject target;
	
	public string towerType;
	public string researchSecondary;
	
	
	[HideInInspector]
	public GameObject platform;
	[HideInInspector]
	public GameObject platformTop;
	[HideInInspector]
	public GameObject platformLevelLights;
	[HideInInspector]
	public GameObject platformModeLights;
	
	public GameObject healthBarPrefab;
	
	public Vector2 healthBarPosition;
	
	[HideInInspector]
	public GameObject connectedPowerNode;
	
	public int powerUsage = 0;
	
	[HideInInspector]
	public bool canDrawPower = false;
	
	public float upgradeTime = 3;
	
	/// <summary>
	/// Stays true for the whole of UpgradeTower. It blocks a second upgrade and makes SystemChecks
	/// fail.
	/// </summary>
	private bool isUpgrading = false;

	public float combatModeToggleTime = 2;
	
	/// <summary>
	/// Current mode. SetCombatMode changes it at once, before the toggle delay has run.
	/// </summary>
	[HideInInspector]
	public bool combatMode = true;
	
	/// <summary>
	/// True while ToggleCombatMode waits. SetCombatMode ignores requests during that time.
	/// </summary>
	[HideInInspector]
	private bool combatModeToggling = false;
	
	private int towerCost;
	
	[HideInInspector]
	public bool isSelected;

	
	[HideInInspector]
	public HasLevel hasLevel;
	
	[HideInInspector]
	public HealthAndDamage healthAndDamage;
	
	[HideInInspector]
	public PackedSprite packedSprite;

	private TowerMenuActions towerMenuActions;
	
	private TowerTracker towerTracker;
	
	
	protected virtual void Start() {
		highlightObject = Instantiate(highlightObjectPrefab, transform.position, Quaternion.identity) as GameObject;
		highlightObject.transform.parent = transform;
		highlightObject.renderer.enabled = false;
		
		highlightObject.GetComponent<HighlightableObject>().SetHighlightRadius();
		
		hasLevel = GetComponent<HasLevel>();
		
		healthAndDamage = GetComponent<HealthAndDamage>();
		
		packedSprite = platformTop.GetComponent<PackedSprite>();
		
		//Tracking
		GameObject guiCamera = GameObject.FindGameObjectWithTag("GuiCamera");
		towerTracker = guiCamera.GetComponent<TowerTracker>();
		towerTracker.Increment(towerType);
		
		Camera.main.GetComponent<ScoreTracking>().IncTowersBuilt();

		//HealthBar
		GameObject hb = Instantiate(healthBarPrefab) as GameObject;
		hb.transform.position = new Vector3(transform.position.x + healthBarPosition.x, transform.position.y + healthBarPosition.y, -50);
		hb.transform.parent = transform;
		
		// Only a direct child named HealthBarOverlay is linked to this tower's health.
		foreach(Transform child in hb.transform) {
			if(child.name == "HealthBarOverlay") {
				child.GetComponent<HealthBar>().AttachTowerHealth(healthAndDamage);
			}
		}

		towerMenuActions = GetComponent<TowerMenuActions>();

		// Starts the recurring power search. The first check happens one second after Start.
		StartCoroutine(FindPowerSource());
	}
	
	public void SetTowerCost(int cost) {
		towerCost = cost;
	}
	
	public int GetTowerCost() {
		return towerCost;
	}

	/// <summary>
	/// Fails as soon as any one condition blocks the tower, so the order of the checks does not
	/// change the result.
	/// </summary>
	public bool SystemChecks() {
		if(IsModeToggling()) {
			return false;
		}
		
		if(!IsPowered()) {
			return false;
		}
		
		if(IsUpgrading()){
			return false;
		}
		
		return true;
	}

	
	private bool IsModeToggling() {
		return combatModeToggling;
	}
	
	public bool IsUpgrading() {
		if(isUpgrading) {
			return true;
		}
		
		return false;
	}
	
	public bool IsPowered() {
		// A tower whose towerType is exactly "Power" counts as powered without any grid
		// connection.
		if(towerType == "Power") {
			return true;
		}
		
		// Both a node reference and canDrawPower are required, so SetPowerNode alone does not
		// power the tower.
		if(connectedPowerNode != null && canDrawPower) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Polls once a second for the life of the object: each pass waits one second, then starts a
	/// fresh copy of itself. While the tower is unpowered, it turns off the lights, stops the
	/// platform animation and connects to the nearest grid point in range.
	/// </summary>
	private IEnumerator FindPowerSource() {
		yield return new WaitForSeconds(1);
		
		if(!IsPowered()){
			
			if(platformLevelLights != null) {
				platformLevelLights.renderer.enabled = false;
			}
			platformModeLights.renderer.enabled = false;
			platform.GetComponent<PackedSprite>().StopAnim();
			
			
			
			GameObject[] targets = GameObject.FindGameObjectsWithTag("PowerGrid");
			
			GameObject closest = null;
			float closestDist = Mathf.Infinity;
			
			
			// Each PowerGrid-tagged object is a connection point whose parent carries the
			// PowerGridNode. The loop variable shadows the target field.
			foreach(GameObject target in targets) {
				Transform source = target.transform.parent;
				
				float dist = Vector3.Distance(transform.position, target.transform.position);
				
				
				// Keeps the nearest point that lies strictly inside its node's maxNodeRange and
				// whose node accepts connections. For example, with points at 4 and 6 units and a
				// range of 5, the 4-unit point wins; a point at exactly 5 is skipped.
				if(dist < closestDist  && dist < source.GetComponent<PowerGridNode>().maxNodeRange && source.GetComponent<PowerGridNode>().CanConnect()) {
					closest = target;
					closestDist = dist;
				}

			}
			
			if(closest) {
				
				// This method sets neither connectedPowerNode nor canDrawPower, so IsPowered
				// depends on those being set elsewhere.
				closest.transform.parent.GetComponent<PowerGridNode>().ConnectNode(gameObject);
				
				if(platformLevelLights != null) {
					platformLevelLights.renderer.enabled = true;
				}
				platformModeLights.renderer.enabled = true;

				PlayLevelAnimation();
			}
		}
		
		// Reschedules even after a connection, so a tower that later loses power searches again.
		StartCoroutine(FindPowerSource());
	}
	
	
	
	
	
	/// <summary>
	/// Selection and deselection each pair a tower menu action with showing or hiding the highlight
	/// object.
	/// </summary>
	public void Selected() {
		towerMenuActions.ToggleUpgrade();
		Highlighted();
	}
	
	public void DeSelected() {
		towerMenuActions.ToggleCombat();
		UnHighlighted();
	}
	
	public void Highlighted() {
		// highlightObject exists only after Start, so these checks cover calls made before Start
		// or after the object is gone.
		if(highlightObject) {
			highlightObject.renderer.enabled = true;
		}
	}
	
	public void UnHighlighted() {
		if(highlightObject) {
			highlightObject.renderer.enabled = false;
		}
	}


	public void SetPowerNode(GameObject node) {
		connectedPowerNode = node;
	}

	
	public void Upgrade(Action callback){
		// The request is ignored while an upgrade runs or once level reaches maxLevel, and in
		// those cases callback is never invoked.
		if(!isUpgrading && hasLevel.level < hasLevel.maxLevel) {
			StartCoroutine(UpgradeTower(callback));
		}
	}
	
	
	private IEnumerator UpgradeTower(Action callback) {
		isUpgrading = true;
		
		// The updater gets the same duration as the wait below, so its effect spans the whole
		// upgrade.
		GameObject updater = Instantiate(towerUpdatePrefab, transform.position, Quaternion.identity) as GameObject;
		updater.GetComponent<UpdateAlpha>().totalTime = upgradeTime;
		
		yield return new WaitForSeconds(upgradeTime);
		
		// The level rises only after the full delay. Destroying the tower earlier stops the
		// coroutine, so no level is gained.
		hasLevel.LevelUp();

		PlayLevelAnimation();
		
		isUpgrading = false;
		
		if(callback != null) { callback(); }
	}
	
	private void PlayLevelAnimation() {
		PackedSprite levelSprite;

		// Stage evolution 3 and 4 show the level on the platform sprite itself. Other stages reset
		// the platform and show the level on platformLevelLights instead.
		if(PlayerPrefs.GetInt("StageEvolution") == 3 || PlayerPrefs.GetInt("StageEvolution") == 4) {
			levelSprite = platform.GetComponent<PackedSprite>();
		}
		else {
			levelSprite = platformLevelLights.GetComponent<PackedSprite>();
			
			//set to basic frame
			platform.GetComponent<PackedSprite>().PlayAnim(0, 0);
		}

		// Levels count from one while animation indices count from zero, so level 3 plays
		// animation 2.
		levelSprite.PlayAnim(hasLevel.Level()-1, 0);
	}
	
	
	public void SetCombatMode(bool mode, Action callback) {
		// Requests made during a toggle are dropped, not queued. The callback of a dropped or
		// same-mode request never runs.
		if(combatModeToggling) { return; }
		
		if(combatMode != mode) {
			
			combatMode = mode;
			
			StartCoroutine(ToggleCombatMode(callback));
		}
	}
	
	
	private IEnumerator ToggleCombatMode(Action callback) {
		combatModeToggling = true;
		
		GameObject updater = Instantiate(towerTogglePrefab, transform.position, Quaternion.identity) as GameObject;
		updater.GetComponent<UpdateAlpha>().totalTime = combatModeToggleTime;
		
		yield return new WaitForSeconds(combatModeToggleTime);

		PackedSprite platformSprite = platformModeLights.GetComponent<PackedSprite>();
		
		// Plays PlayAnim(0, 0) for combat mode and PlayAnim(0, 1) otherwise, then pauses it, so
		// the mode lights hold one fixed frame per mode.
		if(combatMode) {
			platformSprite.PlayAnim(0, 0);
		}
		else {
			platformSprite.PlayAnim(0, 1);
		}
		
		platformSprite.PauseAnim();

		// The flag is cleared before the callbacks run, so they see the tower as no longer
		// toggling.
		combatModeToggling = false;
		
		if(callback != null) { callback(); }
		
		CombatModeCallback();
	}
	

	/// <summary>
	/// Subclasses override this to apply the new mode after the toggle delay. It does nothing here.
	/// </summary>
	public virtual void CombatModeCallback() { }


	/// <summary>
	/// Passes the same delay to every BaseSystem component on this object.
	/// </summary>
	public void ApplyEMP(float delayTime) {
		BaseSystem[] bsa = GetComponents<BaseSystem>();
		
		foreach(BaseSystem bs in bsa) {
			bs.ApplyEMP(delayTime);
		}
	}
	
	void OnDestroy() {
		// If the tower menu currently points at this tower, it is switched back before the tower
		// disappears.
		if(towerMenuActions.towerMenuToggle.tower == gameObject) {
			towerMenuActions.ToggleCombat();
		}
		
		towerTracker.Decrement(towerType);
		
		// A loss is counted only when the tower is not shutting down and gameStatus is true.
		if(!isShuttingDown && gameStatus) {
			Camera.main.GetComponent<ScoreTracking>().IncTowersLost();
		}
		
		// Tells the power node by message so it can drop this tower.
		if(connectedPowerNode != null) {
			connectedPowerNode.SendMessage("DisconnectNode", gameObject);
		}
	}
}
