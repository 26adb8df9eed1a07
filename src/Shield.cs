/*
 * Fades the shield sprite to match its remaining health and plays its hit animation when struck by
 * objects tagged EnemyFire.
 */
using System.Collections;
using UnityEngine;

public class Shield : TortavioBehaviour
{
    private MotherShip motherShip;
    private HealthAndDamage healthAndDamage;
    private PackedSprite packedSprite;

    // Use this for initialization
    private void Start()
    {
        healthAndDamage = GetComponent<HealthAndDamage>();
        packedSprite = GetComponent<PackedSprite>();

        StartCoroutine(ShieldCheck());
    }

    private IEnumerator ShieldCheck()
    {
        yield return new WaitForSeconds(0.5f);

        //Change transparency based on health (dynamic)
        if (isActive)
        {
            // Alpha follows HealthRatio and is only updated while isActive.
            var c = new Color(1,1,1,healthAndDamage.HealthRatio());
            packedSprite.SetColor(c);
        }

        // The coroutine restarts itself unconditionally, so the check repeats every half second
        // for as long as the shield exists.
        StartCoroutine(ShieldCheck());
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EnemyFire")
        {
            packedSprite.PlayAnim(0, 0);
        }
    }
}
