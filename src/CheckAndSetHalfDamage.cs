/*
 * Polls health every half second and freezes the sprite on frame 0 once health drops below half,
 * otherwise on frame 1.
 */
using UnityEngine;
using System.Collections;

public class CheckAndSetHalfDamage : TortavioBehaviour 
{
    private HealthAndDamage healthAndDamage;
    private PackedSprite packedSprite;


	// Use this for initialization
	void Start ()
    {
        healthAndDamage = GetComponent<HealthAndDamage>();
        packedSprite = GetComponent<PackedSprite>();

        StartCoroutine(CheckDamage());
	}

    private IEnumerator CheckDamage()
    {
        yield return new WaitForSeconds(0.5f);

        if (healthAndDamage.HealthRatio() < 0.5f)
        {
            packedSprite.PlayAnim(0, 0);
            packedSprite.PauseAnim();
        }
        else
        {
            packedSprite.PlayAnim(0, 1);
            packedSprite.PauseAnim();

            // The poll only reschedules in this branch, so once the damaged frame is set it is
            // never rechecked.
            StartCoroutine(CheckDamage());
        }
    }
}
