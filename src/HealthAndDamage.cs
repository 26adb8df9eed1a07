/*
 * Holds health for a game object and handles damage, timed damage over several ticks, healing, and
 * the explosion and removal when health runs out. Removal goes back to the pool when the object
 * has TortavioQueueBehaviour and is a destroy otherwise. The explosion is taken from queueSystem
 * by type.
 */
using UnityEngine;
using System.Collections;

public class HealthAndDamage : TortavioBehaviour 
{
    public int maxHealth = 1;
    public int health = 1;
    public string explosionPrefabType;
    /// <summary>
    /// Shields take damage but are never exploded or removed at zero health.
    /// </summary>
    public bool isShield;
    [HideInInspector]
    public bool isInvulnerable;

    private TortavioBehaviour coreTortavioObject;
    

    void Start()
    {
        // Timed damage checks isActive on the first TortavioBehaviour that GetComponent finds on
        // this object.
        coreTortavioObject = GetComponent<TortavioBehaviour>();
    }

    public virtual void ApplyDamage(int damage)
    {
        if (isInvulnerable)
        {
            return;
        }

        health -= damage;

        // Health may go below zero. The check uses less-than-or-equal, so any hit that reaches
        // zero triggers removal.
        if (health <= 0 && !isShield)
        {
            Explosion();

            if (GetComponent<TortavioQueueBehaviour>())
            {
                GetComponent<TortavioQueueBehaviour>().DestroyToQueue(false);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public virtual void ApplyDamageOverTime(WeaponDamageParams weaponParams)
    {
        // Starting the coroutine by name lets ApplyDoT stop it by name.
        StartCoroutine("ApplyDoT", new WeaponDamageParams { damage = weaponParams.damage, ticks = weaponParams.ticks, seconds = weaponParams.seconds });
    }

    /// <summary>
    /// Each tick waits weaponParams.seconds, applies damage, and lowers ticks on this hit's own
    /// copy of the params, e.g. 3 ticks every 1 s give 3 hits over 3 s.
    /// </summary>
    private IEnumerator ApplyDoT(WeaponDamageParams weaponParams)
    {
        yield return new WaitForSeconds(weaponParams.seconds);

        if (!coreTortavioObject.isActive)
        {
            // Stopping by name halts every ApplyDoT running on this behaviour, not just this
            // chain.
            StopCoroutine("ApplyDoT");
            yield break;
        }

        ApplyDamage(weaponParams.damage);

        weaponParams.ticks--;
        if (weaponParams.ticks > 0)
        {
            StartCoroutine("ApplyDoT", weaponParams);
        }
    }

    public virtual void IncreaseHealth(int amount)
    {
        // Healing is capped at maxHealth; for example, 90 plus 20 with a maximum of 100 gives 100.
        if (amount + health > maxHealth)
        {
            health = maxHealth;
        }
        else
        {
            health += amount;
        }
    }

    public int HealthDifference()
    {
        return (maxHealth - health);
    }

    public float HealthRatio()
    {
        // The float casts avoid integer division: 30 of 120 gives 0.25 and not 0.
        return (float)health / (float)maxHealth;
    }

    private void Explosion()
    {
        GameObject explosion = queueSystem.Pop(explosionPrefabType);
        explosion.transform.position = transform.position;
    }

    public void OnReset()
    {
        health = maxHealth;
        isInvulnerable = false;
    }
}
