/*
 * Runs the player's mother ship. On start it builds its highlight, tower indicator and layered
 * component sprites, and adds a shield and a stronger hull when those are researched. Each frame
 * it reports health to ScoreTracking and asks GameStatus to start the jump once stored energy
 * meets the stage's requirement. On a win it runs the jump once, fading its sprites out. Energy
 * queries and transfers go to the attached EnergyGenerator, and module checks map to
 * ResearchSystem entries that hangar and turret spawners also consult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MotherShipComponent
{
    public GameObject prefab; //Tower prefab
    /// <summary>
    /// Subtracted from the ship's z to place this component's copy.
    /// </summary>
    public int depth;
}

public class MotherShip : TortavioBehaviour
{
    public GameObject completeDestructionPrefab;
    public GameObject towerIndicatorPrefab;
    public GameObject jumpPrefab;
    public GameObject shieldPrefab;
    public GameObject highlightObjectPrefab;
    private GameObject highlightObject;
    /// <summary>
    /// Set by InitiateJump so that Update starts the jump only once after a win.
    /// </summary>
    private bool jumpInitiated;

    /// <summary>
    /// Alpha used during the jump fade; it drops by 0.05 per step from 1.
    /// </summary>
    private float alphaFadeValue = 1f;

    public MotherShipComponent[] motherShipComponent;

    [HideInInspector] public GameObject towerIndicator;
    private GameObject shield;

    private EnergyGenerator energyGenerator;
    private HealthAndDamage healthAndDamage;
    private ScoreTracking scoreTracking;
    private WinConditions winConditions;


    /// <summary>
    /// Caches sibling components and the main camera's ScoreTracking before any Start runs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        energyGenerator = GetComponent<EnergyGenerator>();
        healthAndDamage = GetComponent<HealthAndDamage>();
        scoreTracking = Camera.main.GetComponent<ScoreTracking>();
    }

    // Use this for initialization
    private void Start()
    {
        winConditions = GameObject.FindGameObjectWithTag("Stage").GetComponent<WinConditions>();

        highlightObject =
            Instantiate(highlightObjectPrefab, transform.position, Quaternion.identity) as GameObject;

        highlightObject.transform.parent = transform;
        // The highlight stays hidden until Highlighted or Selected turns its renderer on.
        highlightObject.renderer.enabled = false;
        highlightObject.GetComponent<HighlightableObject>().SetHighlightRadius();

        if (ModuleEnabled("Hull"))
        {
            // The cast applies before the research multiplier: health 1000 at research level 2
            // gives (int)1050 * 2 = 2100.
            healthAndDamage.health = (int) (healthAndDamage.health*1.05f)*ResearchSystem.GetResearch("Research_MotherShip_HullStrength");
            healthAndDamage.maxHealth = (int) (healthAndDamage.maxHealth*1.05f)*ResearchSystem.GetResearch("Research_MotherShip_HullStrength");
        }

        if (ModuleEnabled("Shield"))
        {
            shield = Instantiate(shieldPrefab) as GameObject;

            shield.transform.parent = transform;

            var shieldHealthAndDamage = shield.GetComponent<HealthAndDamage>();
            // Uses the same scaling as the hull, with the shield research level.
            shieldHealthAndDamage.health = (int) (shieldHealthAndDamage.health*1.05f)*ResearchSystem.GetResearch("Research_MotherShip_Shields");
            shieldHealthAndDamage.maxHealth = (int) (shieldHealthAndDamage.maxHealth*1.05f)*ResearchSystem.GetResearch("Research_MotherShip_Shields");
        }

        Vector3 towerIndicatorLocation = transform.position;
        // The tower indicator sits 6 units lower in z than the ship.
        towerIndicatorLocation.z -= 6;
        towerIndicator = Instantiate(towerIndicatorPrefab, towerIndicatorLocation, transform.rotation) as GameObject;
        towerIndicator.transform.parent = transform;

        foreach (MotherShipComponent component in motherShipComponent)
        {
            Vector3 componentLocation = new Vector3(transform.position.x, transform.position.y,
                transform.position.z - component.depth);
            GameObject sceneComponent =
                Instantiate(component.prefab, componentLocation, transform.rotation) as GameObject;

            sceneComponent.transform.parent = transform; // Set parent to the MotherShip folder
            if (sceneComponent.GetComponent<PackedSprite>())
            {
                // Each component sprite is resized to the ship's own sprite width and height so
                // the layers line up.
                sceneComponent.GetComponent<PackedSprite>().SetSize(GetComponent<PackedSprite>().width,
                    GetComponent<PackedSprite>().height);
            }
        }
    }

    private void Update()
    {
        // Copied every frame so the score always has the latest health.
        scoreTracking.motherShipHealth = healthAndDamage.health;

        // The jump starts once the stored energy reaches the stage's requirement.
        if (((gameStatus.gameStatus == (int)GameStatus.gameStatusState.Playing) || (gameStatus.gameStatus == (int)GameStatus.gameStatusState.NoEnemies)) && StoredEnergy() >= winConditions.requiredJumpEnergy)
        {
            gameStatus.StartJump();
        }

        // jumpInitiated limits this to a single InitiateJump call, since Update keeps seeing the
        // win state.
        if (gameStatus.gameStatus == GameStatus.gameWin && !jumpInitiated)
        {
            InitiateJump();
        }
    }

    /// <summary>
    /// These energy accessors only forward to the EnergyGenerator cached in Awake.
    /// </summary>
    public int EnergyInAverage()
    {
        return energyGenerator.inAverage;
    }

    public int EnergyOutAverage()
    {
        return energyGenerator.outAverage;
    }

    public int StoredEnergy()
    {
        return energyGenerator.energyStored;
    }

    public bool ReceiveEnergy(int energy)
    {
        return energyGenerator.AddEnergy(energy);
    }

    public int GiveEnergy(int energy)
    {
        return energyGenerator.RemoveEnergy(energy);
    }

    public void Selected()
    {
        Highlighted();
    }

    public void DeSelected()
    {
        UnHighlighted();
    }

    public void Highlighted()
    {
        highlightObject.renderer.enabled = true;
    }

    public void UnHighlighted()
    {
        highlightObject.renderer.enabled = false;
    }

    /// <summary>
    /// Each known module name maps to one research key; any other name returns false.
    /// </summary>
    public bool ModuleEnabled(string module)
    {
        switch (module)
        {
            case "Hangar":
                if (ResearchSystem.HasResearched("Research_MotherShip_Hangar"))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case "Turrets":
                if (ResearchSystem.HasResearched("Research_MotherShip_Turrets"))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case "Shield":
                if (ResearchSystem.HasResearched("Research_MotherShip_Shields"))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case "Fusion":
                if (ResearchSystem.HasResearched("Research_MotherShip_Fusion"))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case "Hull":
                if (ResearchSystem.HasResearched("Research_MotherShip_HullStrength"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }
        return false;
    }

    public void InitiateJump()
    {
        // The shield exists only when this module was enabled in Start.
        if (ModuleEnabled("Shield"))
        {
            Destroy(shield);
        }
        jumpInitiated = true;
        Instantiate(jumpPrefab);
        StartCoroutine(JumpSequence());
    }

    /// <summary>
    /// Example: starting at alpha 1, each step waits 0.2s and subtracts 0.05, so the fade ends
    /// after about twenty steps, roughly four seconds.
    /// </summary>
    IEnumerator JumpSequence()
    {
        yield return new WaitForSeconds(0.2f);

        alphaFadeValue -= 0.05f;

        var alphaFadeColor = new Color(1, 1, 1, alphaFadeValue);

        //Fades Parent
        GetComponent<PackedSprite>().SetColor(alphaFadeColor);

        //Fades Children
        foreach (Transform child in this.transform)
        {
            if (child.GetComponent<PackedSprite>())
            {
                child.GetComponent<PackedSprite>().SetColor(alphaFadeColor);
            }

            // Only children and grandchildren are faded; deeper descendants keep their colour.
            foreach (Transform subchild in child)
            {
                if (subchild.GetComponent<PackedSprite>())
                {
                    subchild.GetComponent<PackedSprite>().SetColor(alphaFadeColor);
                }
            }
        }

        // Each step starts a fresh coroutine until alpha reaches zero.
        if (alphaFadeValue > 0f)
        {
            StartCoroutine(JumpSequence());
        }
    }

    public void OnDestroy()
    {
        // The implicit bool test is false once the GameStatus object has been destroyed, so no
        // fail is started then.
        if (gameStatus)
        {
            // When isShuttingDown is set, only the destruction effect is skipped; the fail still
            // starts.
            if (!isShuttingDown)
            {
                Instantiate(completeDestructionPrefab);
            }
            gameStatus.StartFailGame();
        }
    }
}
