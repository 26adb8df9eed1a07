/*
 * An EMP projectile: when it blows up with an EnemyShip target, it applies an EMP delay before the
 * base explosion runs.
 */
using UnityEngine;

public class Emp : Projectile {
	
	public float delayTime = 3;
	
	private float DelayTime() {
		// Each research level adds 0.25 s, so level 2 gives 3 + 0.5 = 3.5 s with the default
		// delay.
		return delayTime + (float)(ResearchSystem.GetResearch("Research_Tower_Emp") * 0.25);
	}

	public override void BlowUp() {
		if(target && target.GetComponent<EnemyShip>()) {
			target.GetComponent<EnemyShip>().ApplyEMP(DelayTime());
		}
		
		base.BlowUp();
	}
}
