/*
 * Shows a half-transparent ghost of the tower being bought that follows the mouse, and places the
 * real tower on mouse release. Each frame it checks for GUI under the cursor and for a
 * MotherShipBoundary or Tower under the offset point, and tints itself by the result. Power towers
 * skip the grid check. Other types need the closest grid node to be in its maxNodeRange and able
 * to connect. On release it pays the mothership, has TowerFactory build the tower, links it to the
 * node, then destroys itself and lets the camera pan again.
 */
using UnityEngine;

public class ShadowTower : TortavioBehaviour {
    /// <summary>
    /// Distance in front of the camera at which the ghost is drawn, added to the camera's negated
    /// z.
    /// </summary>
    public float shadowTowerZlayer = 55;
    public float zLayer = -6.0f;
    public Color cannotPlaceColor;
    public Color canPlaceColor;

    [HideInInspector]
    public string towerType;

    private GameObject tower;
    private BaseTower towerScript;
    private bool canPlace = true;
    private bool canConnect = true;
    private bool guiInWay = false;
    private TowerFactory towerFactory;
    private MotherShip mothership;
    private PanCamera mainCameraPanCamera;
    private Camera guiCamera;
    private FindClosestTarget findClosestTarget;
    private PackedSprite packedSprite;

	void Start () {
		towerFactory = Camera.main.GetComponent<TowerFactory>();
        mothership = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
        mainCameraPanCamera = Camera.main.GetComponent<PanCamera>();
		guiCamera = GameObject.FindGameObjectWithTag("GuiCamera").camera;
		findClosestTarget = GetComponent<FindClosestTarget>();
		packedSprite = GetComponent<PackedSprite>();
		
		SetImage();
		
        packedSprite.SetColor(new Color(1, 1, 1, 0.5f));
		// Panning stays off while the ghost exists; ClearAll turns it back on.
		mainCameraPanCamera.canPan = false;
	}
    
	/// <summary>
	/// Picks the frame of the first animation for the tower type and pauses there; an unknown type
	/// sets no frame.
	/// </summary>
	void SetImage() {
		switch (towerType) {
			case "Vulcan":
				packedSprite.PlayAnim(0, 7);
				break;
            case "Harvest":
				packedSprite.PlayAnim(0, 0);
				break;
            case "Power":
				packedSprite.PlayAnim(0, 5);
				break;
            case "Laser":
				packedSprite.PlayAnim(0, 1);
				break;
            case "Rocket":
				packedSprite.PlayAnim(0, 3);
				break;
            case "Repair":
				packedSprite.PlayAnim(0, 6);
				break;
            case "Plasma":
				packedSprite.PlayAnim(0, 4);
				break;
            case "Matter":
				packedSprite.PlayAnim(0, 2);
				break;
		}
		
		packedSprite.PauseAnim();
	}
	
	void Update () {
	
		// Nothing happens while the game is Failed or Jumped.
		if(gameStatus.gameStatus == (int)GameStatus.gameStatusState.Failed || gameStatus.gameStatus == (int)GameStatus.gameStatusState.Jumped)
			return;
	
		GameObject target = findClosestTarget.Scan();
		Vector3 cameraPosition = Camera.main.transform.position;
		
		// The z passed is depth from the camera: for example, a camera at z -100 gives depth 155,
		// which is world z 55 when the camera looks along +z.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cameraPosition.z+shadowTowerZlayer));
		// Shifts the ghost 20 units left and up from the cursor point.
		transform.position += new Vector3(-20, 20, 0);
		
		Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
		// 1 << 8 limits the cast to layer 8, which this code treats as GUI in the way.
		if (Physics.Raycast(ray, 1000, 1 << 8)) {
			guiInWay = true;
		} else {
			guiInWay = false;
		}
		
		Vector3 offsetTowerMousePosition = Input.mousePosition;
		// The test point is shifted left and up on screen, as the tower is.
		offsetTowerMousePosition.x -= 20;
        offsetTowerMousePosition.y += 20;
		
		ray = Camera.main.ScreenPointToRay(offsetTowerMousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000)) {
			if (hit.transform.tag == "MotherShipBoundary" || hit.transform.tag == "Tower") {
				canPlace = false;
			} else {
				canPlace = true;
			}
		} else {
			canPlace = true;
		}
		
		if (canConnect && canPlace && !guiInWay) {
			packedSprite.SetColor(canPlaceColor);
		} else {
			packedSprite.SetColor(cannotPlaceColor);
		}
		
		//cancels the purchase
		if (!canConnect || !canPlace || guiInWay) {
			// A release on a blocked spot ends the purchase with no charge.
			if (Input.GetMouseButtonUp(0)) {
				ClearAll();
				return;
			}
		}
		
		//special power command
		if (towerType == "Power") {
			if (Input.GetMouseButtonUp(0)) {
				// GiveEnergy must return more than 0 for the tower to be built; otherwise the
				// ghost is removed with no tower.
				if (mothership.GiveEnergy(GameSettings.powerCost) > 0) {
					InstantiateTower("Power");			
					towerScript.SetTowerCost(GameSettings.powerCost);
				} else {
					PurchaseFail();
				}
				ClearAll();
			}
			
			// Power returns here every frame, so the grid-node logic below never runs for it.
			return;
		}
		
		//special case for other towers
		if (target) {
			// The scanned object's parent must carry a PowerGridNode.
			PowerGridNode powerNode = target.transform.parent.GetComponent<PowerGridNode>();
		
			if(!powerNode.CanConnect()) {
				canConnect = false;
			} else {
				canConnect = true;
			}
		
			SetImage();

			float distance = Vector3.Distance(target.transform.position, transform.position);

			// Within range, the node's grid is highlighted each frame; out of range, canConnect is
			// cleared and every grid highlight is removed.
			if(distance < powerNode.maxNodeRange) {

				// highlight all the grid nodes
				target.transform.parent.SendMessage("Highlighted");

				//tower placement, clears all
				if(Input.GetMouseButtonUp(0) && canConnect) {
			
					switch(towerType) {
						case "Vulcan":
							if (mothership.GiveEnergy(GameSettings.vulcanCost) > 0) {
								InstantiateTower("Vulcan");			
								towerScript.SetTowerCost(GameSettings.vulcanCost);
							}
							break;
						case "Harvest":
							if (mothership.GiveEnergy(GameSettings.harvestCost) > 0) {
								InstantiateTower("Harvest");
								towerScript.SetTowerCost(GameSettings.harvestCost);
							}
							break;
						case "Laser":
							if (mothership.GiveEnergy(GameSettings.laserCost) > 0) {
								InstantiateTower("Laser");
								towerScript.SetTowerCost(GameSettings.laserCost);
							}
							break;
						case "Rocket":
							if (mothership.GiveEnergy(GameSettings.rocketCost) > 0) {
								InstantiateTower("Rocket");
								towerScript.SetTowerCost(GameSettings.rocketCost);
							}
							break;
						case "Repair":
							if (mothership.GiveEnergy(GameSettings.repairCost) > 0) {
								InstantiateTower("Repair");
								towerScript.SetTowerCost(GameSettings.repairCost);
							}
							break;
						case "Plasma":
							if (mothership.GiveEnergy(GameSettings.plasmaCost) > 0) {
								InstantiateTower("Plasma");
								towerScript.SetTowerCost(GameSettings.plasmaCost);
							}
							break;
						case "Matter":
							if (mothership.GiveEnergy(GameSettings.matterCost) > 0) {
								InstantiateTower("Matter");
								towerScript.SetTowerCost(GameSettings.matterCost);
							}
							break;
					}
					
					// Destroy only takes effect at the end of the frame, so the code after
					// ClearAll still runs.
					ClearAll();
					// tower is still null if GiveEnergy failed or towerType matched no case; then
					// no node link is made.
					if(tower == null) {
						PurchaseFail();
						return;
					}
					powerNode.ConnectNode(tower);
				}
			} else {
				canConnect = false;
				ClearHighlights();
			}
		}
	}
	
	void InstantiateTower(string type) {
		Vector3 towerPosition = new Vector3(transform.position.x, transform.position.y, zLayer);
		tower = towerFactory.BuildTower(type, towerPosition);
		towerScript = tower.GetComponent<BaseTower>();
	}
	
	//fail to purchase, lost the bid for tower
	void PurchaseFail() {
		ClearAll();
	}
	
	void ClearAll() {
		ClearHighlights();
		mainCameraPanCamera.canPan = true;
		Destroy(gameObject);
	}
	
	public void ClearHighlights() {
		// Clears highlights on the parent of every PowerGrid-tagged object, not only the current
		// node.
		GameObject[] gridNodes = GameObject.FindGameObjectsWithTag("PowerGrid");
		foreach (GameObject grid in gridNodes) {
			grid.transform.parent.SendMessage("UnHighlighted");
		}
	}
}
