/*
 * Resizes a highlight sprite to match the range of whichever system its parent carries. The height
 * is three quarters of the width.
 */
using UnityEngine;

public class HighlightableObject : TortavioBehaviour 
{
    public float defaultRadius = 40;

    private PackedSprite packedSprite;


    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        packedSprite = GetComponent<PackedSprite>();
    }

    public void SetHighlightRadius()
    {
        // The radius is doubled into a diameter, so the default of 40 gives a width of 80 and a
        // height of 60.
        packedSprite.width = HighlightRadius() * 2;
        packedSprite.height = (int)((HighlightRadius() * 2) * 0.75f);
    }

    /// <summary>
    /// The first match wins. A laser tower outside combat mode reports its shield range. Otherwise
    /// the checks fall through to the weapon, harvest, repair and power grid ranges, and finally to
    /// defaultRadius. A parent is required.
    /// </summary>
    private float HighlightRadius()
    {
        if (transform.parent.GetComponent<LaserTower>() && !transform.parent.GetComponent<LaserTower>().combatMode)
        {
            return transform.parent.GetComponent<LaserTower>().shieldSystem.ModifiedDistance();
        }
        else if (transform.parent.GetComponent<WeaponSystem>())
        {
            return transform.parent.GetComponent<WeaponSystem>().ModifiedDistance();
        }
        else if (transform.parent.GetComponent<HarvestSystem>())
        {
            return transform.parent.GetComponent<HarvestSystem>().ModifiedDistance();
        }
        else if (transform.parent.GetComponent<RepairSystem>())
        {
            return transform.parent.GetComponent<RepairSystem>().ModifiedDistance();
        }
        else if(transform.parent.GetComponent<PowerGridNode>())
        {
            return transform.parent.GetComponent<PowerGridNode>().maxNodeRange;
        }
        else
        {
            return defaultRadius;
        }
    }
}
