using UnityEngine;

/// <summary>
/// Builds towers from core, platform, top and light prefabs chosen by tower type and the saved
/// evolution stage.
/// </summary>
public class TowerFactory : MonoBehaviour
{
    public GameObject harvestCore; // The core prefab for the Harvester
    public GameObject laserCore; // The core prefab for the Laser
    public GameObject matterCore; // The core prefab for the Matter
    public GameObject plasmaCore; // The core prefab for the Plasma
    public GameObject powerCore; // The core prefab for the Power
    public GameObject repairCore; // The core prefab for the Repair
    public GameObject rocketCore; // The core prefab for the Rocket
    public GameObject vulcanCore; // The core prefab for the Vulcan

    public GameObject stageOnePlatform; // The base platform prefab
    public GameObject stageOnePlatformModeLights; // The mode toggle lights prefab
    public GameObject stageOnePlatformLevelLights; // The level lights prefab
    public GameObject stageOneHarvestTop; // The top platform prefab for the Harvester
    public GameObject stageOneLaserTop; // The top platform prefab for the Laser
    public GameObject stageOneMatterTop; // The top platform prefab for the Matter
    public GameObject stageOnePlasmaTop; // The top platform prefab for the Plasma
    public GameObject stageOnePowerTop; // The top platform prefab for the Power
    public GameObject stageOneRepairTop; // The top platform prefab for the Repair
    public GameObject stageOneRocketTop; // The top platform prefab for the Rocket
    public GameObject stageOneVulcanTop; // The top platform prefab for the Vulcan

    public GameObject stageTwoPlatform; // The base platform prefab
    public GameObject stageTwoPlatformModeLights; // The mode toggle lights prefab
    public GameObject stageTwoPlatformLevelLights; // The level lights prefab
    public GameObject stageTwoHarvestTop; // The top platform prefab for the Harvester
    public GameObject stageTwoLaserTop; // The top platform prefab for the Laser
    public GameObject stageTwoMatterTop; // The top platform prefab for the Matter
    public GameObject stageTwoPlasmaTop; // The top platform prefab for the Plasma
    public GameObject stageTwoPowerTop; // The top platform prefab for the Power
    public GameObject stageTwoRepairTop; // The top platform prefab for the Repair
    public GameObject stageTwoRocketTop; // The top platform prefab for the Rocket
    public GameObject stageTwoVulcanTop; // The top platform prefab for the Vulcan

    public GameObject stageThreePlatform; // The base platform prefab
    public GameObject stageThreePlatformModeLights; // The mode toggle lights prefab
    public GameObject stageThreePlatformLevelLights; // The level lights prefab
    public GameObject stageThreeHarvestTop; // The top platform prefab for the Harvester
    public GameObject stageThreeLaserTop; // The top platform prefab for the Laser
    public GameObject stageThreeMatterTop; // The top platform prefab for the Matter
    public GameObject stageThreePlasmaTop; // The top platform prefab for the Plasma
    public GameObject stageThreePowerTop; // The top platform prefab for the Power
    public GameObject stageThreeRepairTop; // The top platform prefab for the Repair
    public GameObject stageThreeRocketTop; // The top platform prefab for the Rocket
    public GameObject stageThreeVulcanTop; // The top platform prefab for the Vulcan

    public GameObject stageFourPlatform; // The base platform prefab
    public GameObject stageFourPlatformModeLights; // The mode toggle lights prefab
    public GameObject stageFourPlatformLevelLights; // The level lights prefab
    public GameObject stageFourHarvestTop; // The top platform prefab for the Harvester
    public GameObject stageFourLaserTop; // The top platform prefab for the Laser
    public GameObject stageFourMatterTop; // The top platform prefab for the Matter
    public GameObject stageFourPlasmaTop; // The top platform prefab for the Plasma
    public GameObject stageFourPowerTop; // The top platform prefab for the Power
    public GameObject stageFourRepairTop; // The top platform prefab for the Repair
    public GameObject stageFourRocketTop; // The top platform prefab for the Rocket
    public GameObject stageFourVulcanTop; // The top platform prefab for the Vulcan

    /// <summary>
    /// Construcsts a Tower of the given type and evolution stage, at the given location
    /// </summary>
    /// <param name="towerType">The type of Tower to build</param>
    /// <param name="location">The location to build it</param>
    /// <returns>Returns the built Tower</returns>
    public GameObject BuildTower(string towerType, Vector3 location)
    {
        // Evolution is defined by PlayerPref during Scene changing
        int stageEvolution = PlayerPrefs.GetInt("StageEvolution");

        // Stays null when the stage is not 1 to 4 or the tower type is unknown, and callers get
        // null back. A missing key reads as 0, so nothing is built.
        GameObject tower = null;

        switch (stageEvolution)
        {
            // Stage 1 uses only stage-one platform, top and light prefabs. The core prefab is
            // shared across stages.
            case 1:
                //Build Stage 1 Towers
                switch (towerType)
                {
                    case "Harvest":
                        tower = ConstructTowerFromComponents(location, harvestCore, stageOneHarvestTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Laser":
                        tower = ConstructTowerFromComponents(location, laserCore, stageOneLaserTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Matter":
                        tower = ConstructTowerFromComponents(location, matterCore, stageOneMatterTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Plasma":
                        tower = ConstructTowerFromComponents(location, plasmaCore, stageOnePlasmaTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Power":
                        tower = ConstructTowerFromComponents(location, powerCore, stageOnePowerTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Repair":
                        tower = ConstructTowerFromComponents(location, repairCore, stageOneRepairTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Rocket":
                        tower = ConstructTowerFromComponents(location, rocketCore, stageOneRocketTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;

                    case "Vulcan":
                        tower = ConstructTowerFromComponents(location, vulcanCore, stageOneVulcanTop, stageOnePlatform, stageOnePlatformModeLights, stageOnePlatformLevelLights);
                        break;
                }  
            break;

        // Stage 2 pairs the same cores with the stage-two platform pieces.
        case 2:
                //Build Stage 2 Towers
                switch (towerType)
                {
                    case "Harvest":
                        tower = ConstructTowerFromComponents(location, harvestCore, stageTwoHarvestTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Laser":
                        tower = ConstructTowerFromComponents(location, laserCore, stageTwoLaserTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Matter":
                        tower = ConstructTowerFromComponents(location, matterCore, stageTwoMatterTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Plasma":
                        tower = ConstructTowerFromComponents(location, plasmaCore, stageTwoPlasmaTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Power":
                        tower = ConstructTowerFromComponents(location, powerCore, stageTwoPowerTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Repair":
                        tower = ConstructTowerFromComponents(location, repairCore, stageTwoRepairTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Rocket":
                        tower = ConstructTowerFromComponents(location, rocketCore, stageTwoRocketTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;

                    case "Vulcan":
                        tower = ConstructTowerFromComponents(location, vulcanCore, stageTwoVulcanTop, stageTwoPlatform, stageTwoPlatformModeLights, stageTwoPlatformLevelLights);
                        break;
                }
                break;

            // Stage 3 pairs the same cores with the stage-three platform pieces.
            case 3:
                //Build Stage 3 Towers
                switch (towerType)
                {
                    case "Harvest":
                        tower = ConstructTowerFromComponents(location, harvestCore, stageThreeHarvestTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Laser":
                        tower = ConstructTowerFromComponents(location, laserCore, stageThreeLaserTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Matter":
                        tower = ConstructTowerFromComponents(location, matterCore, stageThreeMatterTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Plasma":
                        tower = ConstructTowerFromComponents(location, plasmaCore, stageThreePlasmaTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Power":
                        tower = ConstructTowerFromComponents(location, powerCore, stageThreePowerTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Repair":
                        tower = ConstructTowerFromComponents(location, repairCore, stageThreeRepairTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Rocket":
                        tower = ConstructTowerFromComponents(location, rocketCore, stageThreeRocketTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;

                    case "Vulcan":
                        tower = ConstructTowerFromComponents(location, vulcanCore, stageThreeVulcanTop, stageThreePlatform, stageThreePlatformModeLights, stageThreePlatformLevelLights);
                        break;
                }
                break;

            // Stage 4 pairs the same cores with the stage-four platform pieces.
            case 4:
                //Build Stage 4 Towers
                switch (towerType)
                {
                    case "Harvest":
                        tower = ConstructTowerFromComponents(location, harvestCore, stageFourHarvestTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Laser":
                        tower = ConstructTowerFromComponents(location, laserCore, stageFourLaserTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Matter":
                        tower = ConstructTowerFromComponents(location, matterCore, stageFourMatterTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Plasma":
                        tower = ConstructTowerFromComponents(location, plasmaCore, stageFourPlasmaTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Power":
                        tower = ConstructTowerFromComponents(location, powerCore, stageFourPowerTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Repair":
                        tower = ConstructTowerFromComponents(location, repairCore, stageFourRepairTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Rocket":
                        tower = ConstructTowerFromComponents(location, rocketCore, stageFourRocketTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;

                    case "Vulcan":
                        tower = ConstructTowerFromComponents(location, vulcanCore, stageFourVulcanTop, stageFourPlatform, stageFourPlatformModeLights, stageFourPlatformLevelLights);
                        break;
                }
                break;
        }
        return tower;
    }

    /// <summary>
    /// Constructs the Tower from the individual components
    /// </summary>
    /// <param name="location">The location to build it</param>
    /// <param name="towerCorePrefab">The core prefab for the Tower</param>
    /// <param name="towerTopPrefab">The top piece prefab for the Tower</param>
    /// <param name="towerPlatformPrefab">The platform prefab for the Tower</param>
    /// <param name="towerPlatformModeLightsPrefab">The mode toggle lights prefab for the Tower</param>
    /// <param name="towerPlatformLevelLightsPrefab">The level evolution lights prefab for the Tower</param>
    /// <returns>The built Tower</returns>
    private GameObject ConstructTowerFromComponents(Vector3 location, GameObject towerCorePrefab, GameObject towerTopPrefab, GameObject towerPlatformPrefab, GameObject towerPlatformModeLightsPrefab, GameObject towerPlatformLevelLightsPrefab)
    {
        //Create Tower core first
        GameObject builtTower = Instantiate(towerCorePrefab, location, transform.rotation) as GameObject;
        // The core prefab must carry a BaseTower, which keeps references to each piece.
        var towerCore = builtTower.GetComponent<BaseTower>();

        //Construct base platform and assign to tower
        Vector3 topLocation = new Vector3(location.x, location.y, location.z + 1);
        // Pieces are stacked by z relative to the core: platform at +1, top at -2, mode lights at
        // -4, level lights at -5. Smaller z draws nearer the camera. All pieces are parented to
        // the core so they move and are destroyed with it.
        GameObject towerPlatform = Instantiate(towerPlatformPrefab, topLocation, transform.rotation) as GameObject;
        towerPlatform.transform.parent = builtTower.transform;
        towerCore.platform = towerPlatform;

        //Construct top piece and assign to tower
        topLocation.z -= 3;
        GameObject towerPlatformTop = Instantiate(towerTopPrefab, topLocation, transform.rotation) as GameObject;
        towerPlatformTop.transform.parent = builtTower.transform;
        towerCore.platformTop = towerPlatformTop;

        //Construct mode toggle lights and assign to tower
        topLocation.z -= 2;
        GameObject towerPlatformModeLights = Instantiate(towerPlatformModeLightsPrefab, topLocation, transform.rotation) as GameObject;
        towerPlatformModeLights.transform.parent = builtTower.transform;
        towerCore.platformModeLights = towerPlatformModeLights;

        //Construct level lights and assign to tower, if there are any
        if (towerPlatformLevelLightsPrefab)
        {
            // The level lights prefab may be unassigned for a stage; then that piece and its
            // reference are skipped.
            topLocation.z -= 1;
            GameObject towerPlatformLevelLights = Instantiate(towerPlatformLevelLightsPrefab, topLocation, transform.rotation) as GameObject;
            towerPlatformLevelLights.transform.parent = builtTower.transform;
            towerCore.platformLevelLights = towerPlatformLevelLights;
        }
        return builtTower;
    }
}
