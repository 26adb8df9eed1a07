/*
 * Creates a damageable point from damagePointPrefab at an offset from this object. It hands the
 * point's transform to any TurretPointLocation or HangarPointLocation on the same object, so their
 * pieces attach to it. When a PackedSprite is present, a coroutine checks the point's health every
 * 0.2 seconds. It holds the sprite on a frame matching the health band until health reaches zero.
 */
using System.Collections;
using UnityEngine;

public class DamagePointLocation : TortavioBehaviour
{
    public GameObject damagePointPrefab;

    public Vector3 damagePointLocation;
    public int damagePointHealth;
    private GameObject damagePointObject;
    private DamagePoint damagePoint;
    private PackedSprite packedSprite;


    // Use this for initialization
    private void Start()
    {
        if (GetComponent<PackedSprite>())
        {
            packedSprite = GetComponent<PackedSprite>();
            // This starts before damagePoint is assigned below, but the coroutine's first wait
            // lets Start finish, so damagePoint is set by the time it is read.
            StartCoroutine(CheckDamagePoint());
        }

        damagePointObject = Instantiate(damagePointPrefab, damagePointLocation, Quaternion.identity) as GameObject;
        damagePoint = damagePointObject.GetComponent<DamagePoint>();

        // X and y are offsets from this object, but z is taken as given from
        // damagePointLocation.z.
        Vector3 position = new Vector3(transform.position.x + damagePointLocation.x,
            transform.position.y + damagePointLocation.y, damagePointLocation.z);
        damagePoint.transform.position = position;
        damagePoint.tag = "MotherShip";
        // The point becomes a sibling of this object, not its child.
        damagePoint.transform.parent = transform.parent;

        damagePoint.isDamageable = true;
        damagePoint.health = damagePointHealth;
        damagePoint.maxHealth = damagePointHealth;

        if (GetComponent<TurretPointLocation>())
        {
            GetComponent<TurretPointLocation>().SpawnTurret(damagePointObject.transform);
        }

        if (GetComponent<HangarPointLocation>())
        {
            GetComponent<HangarPointLocation>().SpawnHangar(damagePointObject.transform);
        }
    }

    private IEnumerator CheckDamagePoint()
    {
        yield return new WaitForSeconds(0.2f);

        UVAnimation anim = packedSprite.GetCurAnim();
        int count = 0;
        if (anim != null)
        {
            count = anim.GetFrameCount();
        }

        // A five-frame animation gives zero health its own frame; with other frame counts, any
        // health at or below a quarter uses frame 0. Example: with maxHealth 100 and health 60,
        // five frames plays frame 3, otherwise frame 2.
        if (count == 5)
        {
            if (damagePoint.health > damagePoint.maxHealth*0.75f)
            {
                packedSprite.PlayAnim(0, 4);
            }
            else if (damagePoint.health > damagePoint.maxHealth*0.5f)
            {
                packedSprite.PlayAnim(0, 3);
            }
            else if (damagePoint.health > damagePoint.maxHealth*0.25f)
            {
                packedSprite.PlayAnim(0, 2);
            }
            else if (damagePoint.health > 0)
            {
                packedSprite.PlayAnim(0, 1);
            }
            else
            {
                packedSprite.PlayAnim(0, 0);
            }
        }
        else
        {
            if (damagePoint.health > damagePoint.maxHealth*0.75f)
            {
                packedSprite.PlayAnim(0, 3);
            }
            else if (damagePoint.health > damagePoint.maxHealth*0.5f)
            {
                packedSprite.PlayAnim(0, 2);
            }
            else if (damagePoint.health > damagePoint.maxHealth*0.25f)
            {
                packedSprite.PlayAnim(0, 1);
            }
            else
            {
                packedSprite.PlayAnim(0, 0);
            }
        }

        // Pausing holds the chosen frame until the next check.
        packedSprite.PauseAnim();

        if (damagePoint.health > 0)
        {
            StartCoroutine(CheckDamagePoint());
        }
    }
}
