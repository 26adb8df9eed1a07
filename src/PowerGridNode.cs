/*
 * Power grid node that links up to a level-dependent number of towers, lights an indicator with
 * the link count, and on a timer charges each linked tower's power usage to the mothership's
 * EnergyGenerator. ConnectNode and DisconnectNode fill and clear slots in the nodes array and keep
 * connectedNodes in step. PowerGridTick reads those slots to decide which towers may draw power.
 * Start must run before any connect call, because it builds the array.
 */
using System.Collections;
using UnityEngine;

public class PowerGridNode : TortavioBehaviour
{
    public int maxPowerNodes;
    public float energyDrawRate = 2;
    public float maxNodeRange;
    /// <summary>
    /// A running count kept by ConnectNode and DisconnectNode, separate from NodeCount, which scans
    /// the array.
    /// </summary>
    [HideInInspector]
    public int connectedNodes;

    private GameObject[] nodes;
    private MotherShip mothership;
    private bool isMotherShip;
    private HasLevel hasLevel;


	void Start () 
    {
        hasLevel = GetComponent<HasLevel>();

        if (gameObject.tag == "MotherShip")
            isMotherShip = true;

        mothership = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
        // The array is sized for the highest limit. With maxPowerNodes 3 and maxLevel 4, it has 7
        // slots while the limit tops out at 6.
        nodes = new GameObject[maxPowerNodes + hasLevel.maxLevel];

        StartCoroutine(PowerGridTick());
	}

    public int NodeCount()
    {
        int count = 0;

        for (int i=0; i<nodes.Length; i++)
        {
            if (nodes[i] != null)
                count++;
        }

        return count;
    }

    /// <summary>
    /// At level 1, the limit equals maxPowerNodes, and each level adds one. For example, 3 at level
    /// 1 becomes 5 at level 3.
    /// </summary>
    public int PowerNodeLimit()
    {
        return (maxPowerNodes + hasLevel.Level() - 1);
    }

    public bool CanConnect()
    {
        if (connectedNodes < PowerNodeLimit())
            return true;

        return false;
    }

    public bool ConnectNode(GameObject node)
    {
        // Rejects a tower that is already linked, so the count cannot include it twice.
        if (NodeConnected(node))
        {
            return false;
        }

        if (connectedNodes < PowerNodeLimit())
        {
            // The first empty slot is reused, so slot order, and therefore power priority, follows
            // free space rather than link time.
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i] == null) // Find an empty spot and put the node there
                {
                    nodes[i] = node;
                    connectedNodes++;

                    // The tower is told which node feeds it only on a successful link. The linked
                    // object must have a BaseTower.
                    node.GetComponent<BaseTower>().SetPowerNode(gameObject);
                    SetNodeLights();

                    return true;
                }
            }
        }

        return false;
    }
    
    public bool DisconnectNode(GameObject node)
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            // The match is by instance ID. The tower's own reference to this node is left
            // unchanged here.
            if (nodes[i] != null && nodes[i].GetInstanceID() == node.GetInstanceID())
            {
                nodes[i] = null;
                connectedNodes--;

                SetNodeLights();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The mothership indicator selects an animation by count and plays it from frame 0. Other
    /// towers freeze their own indicator on frame count minus one. Zero and one link both show the
    /// first entry.
    /// </summary>
    private void SetNodeLights()
    {
        if (isMotherShip)
        {
            if (mothership != null && mothership.towerIndicator != null)
            {
                PackedSprite packedSprite = mothership.towerIndicator.GetComponent<PackedSprite>();

                if (connectedNodes > 0)
                {
                    packedSprite.PlayAnim(connectedNodes - 1, 0);
                }
                else
                {
                    packedSprite.PlayAnim(0, 0);
                }
            }
        }
        else
        {
            PackedSprite packedSprite = GetComponent<PowerTower>().towerIndicator.GetComponent<PackedSprite>();
            
            packedSprite.Hide(false);

            if (connectedNodes > 0)
            {
                packedSprite.PlayAnim(0, connectedNodes - 1);
            }
            else
            {
                packedSprite.PlayAnim(0, 0);
            }
            
            packedSprite.PauseAnim();
        }
    }

    private bool NodeConnected(GameObject node)
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            if (nodes[i] == node)
                return true;
        }

        return false;
    }

    private IEnumerator PowerGridTick()
    {
        yield return new WaitForSeconds(energyDrawRate);

        // While inactive, this only adds one extra wait before drawing power.
        if (!isActive)
        {
            yield return new WaitForSeconds(energyDrawRate);
        }

        // Draw power from the mother ship
        EnergyGenerator msEnergyGenerator = mothership.GetComponent<EnergyGenerator>();

        // Towers are charged in slot order, so when energy runs short, earlier slots keep power
        // and later ones lose it. A usage of 0 always passes, and nothing is removed.
        for (int i = 0; i < nodes.Length; i++)
        {
            if (nodes[i] != null)
            {
                BaseTower tower = nodes[i].GetComponent<BaseTower>();

                if (msEnergyGenerator.IsEnergyAvailable(tower.powerUsage))
                {
                    msEnergyGenerator.RemoveEnergy(tower.powerUsage);

                    tower.canDrawPower = true;
                }
                else
                {
                    tower.canDrawPower = false;
                }
            }
        }

        StartCoroutine(PowerGridTick());
    }

    /// <summary>
    /// Unlinks every tower when this node returns to the pool, so they stop drawing power through
    /// it.
    /// </summary>
    public void OnDestroyToQueue()
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            if (nodes[i] != null)
            {
                BaseTower tower = nodes[i].GetComponent<BaseTower>();
                tower.connectedPowerNode = null;
                tower.canDrawPower = false;
            }
        }
    }
}
