/*
 * Keeps a directional sprite pointed at a target by picking its frame from the angle to that
 * target. Start caches the sprite and resolves the source system. A coroutine then, every
 * delayTime seconds while active, computes a frame with Utils.GetFrameAngle, plays it on
 * defaultAnimation and pauses there so that frame stays shown.
 */
using UnityEngine;
using System.Collections;

public class SetPackedSpriteFrameRotation : TortavioBehaviour 
{
    public float delayTime = 0.1f;
    public bool useWeaponTarget; // Really, turret target
    public bool useRepairTarget;
    public bool useEmpowerTarget;
    public bool useEngineTarget;
    public bool isTower;

    [HideInInspector]
    public Vector3 targetPosition;
    [HideInInspector]
    public int defaultAnimation;

    private PackedSprite packedSprite;
    private WeaponSystem weaponSystem;
    private RepairSystem repairSystem;
    private EmpowerSystem empowerSystem;
    private EngineSystem engineSystem;

    
    void Start()
    {
        packedSprite = GetComponent<PackedSprite>();

        SetSystem();

        StartCoroutine(SetSpriteAnimationRotation());
    }

    /// <summary>
    /// With isTower set, the system is read from the parent, otherwise from this object. The engine
    /// system always comes from the parent. This method is public, so it can be called again after
    /// the hierarchy changes.
    /// </summary>
    public void SetSystem()
    {
        if (useWeaponTarget)
        {
            if (isTower) // We need - when failing to detect our system, to look in parent in case we are using tower turret
            {
                weaponSystem = transform.parent.GetComponent<WeaponSystem>();
            }
            else if (!isTower)
            {
                weaponSystem = GetComponent<WeaponSystem>();
            }
        }

        if (useRepairTarget)
        {
            if (isTower) // We need - when failing to detect our system, to look in parent in case we are using tower turret
            {
                repairSystem = transform.parent.GetComponent<RepairSystem>();
            }
            else if (!isTower)
            {
                repairSystem = GetComponent<RepairSystem>();
            }
        }

        if (useEmpowerTarget)
        {
            if (isTower) // We need - when failing to detect our system, to look in parent in case we are using tower turret
            {
                empowerSystem = transform.parent.GetComponent<EmpowerSystem>();
            }
            else if (!isTower)
            {
                empowerSystem = GetComponent<EmpowerSystem>();
            }
        }

        if (useEngineTarget)
        {
            engineSystem = transform.parent.GetComponent<EngineSystem>();
        }
    }

    private IEnumerator SetSpriteAnimationRotation()
    {
        yield return new WaitForSeconds(delayTime);

        if (isActive)
        {
            int angle = 0;

            // Only the first enabled flag, in the order weapon, repair, empower, engine, is used.
            // If that system has no target, the angle stays 0.
            if (useWeaponTarget)
            {
                if (weaponSystem.target)
                {
                    angle = Utils.GetFrameAngle(transform, weaponSystem.target.transform.position);
                }
            }
            else if (useRepairTarget)
            {
                if (repairSystem.target)
                {
                    angle = Utils.GetFrameAngle(transform, repairSystem.target.transform.position);
                }
            }
            else if (useEmpowerTarget)
            {
                if (empowerSystem.target)
                {
                    angle = Utils.GetFrameAngle(transform, empowerSystem.target.transform.position);
                }
            }
            else if (useEngineTarget)
            {
                // The engine case needs a target object to be present, but it aims at the engine's
                // stored targetPosition.
                if (engineSystem.target)
                {
                    angle = Utils.GetFrameAngle(transform, engineSystem.targetPosition);
                }
            }
            else
            {
                angle = Utils.GetFrameAngle(transform, targetPosition);
            }

            // The computed value is passed as PlayAnim's second argument, and the pause holds the
            // sprite still until the next tick.
            packedSprite.PlayAnim(defaultAnimation, angle);
            packedSprite.PauseAnim();
        }

        StartCoroutine(SetSpriteAnimationRotation());
    }
}
