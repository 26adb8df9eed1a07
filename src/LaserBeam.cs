/*
 * A beam that hits after a delay. While its target stays active, it draws a two-point line from
 * itself to the target every frame. After shootingTime seconds it applies damage once and destroys
 * itself. If the target goes inactive first, it destroys itself without doing damage.
 */
using UnityEngine;

public class LaserBeam : BaseWeapon {

	private float shootingTimer;
	private TortavioQueueBehaviour targetTortavioQueueBehaviour;

	public float shootingTime = 1.5f; // Seconds

	public override void SetTarget (GameObject t)
	{
		base.SetTarget(t);
		// Update reads this component every frame, so SetTarget must run before the first Update.
		targetTortavioQueueBehaviour = target.GetComponent<TortavioQueueBehaviour>();
	}

	private void Update() {
	
		if (!targetTortavioQueueBehaviour.isActive){
				
			Destroy (gameObject);
				
		} else {
				
			shootingTimer += Time.deltaTime;
					
			if (shootingTimer >= shootingTime){
					
				if (targetTortavioQueueBehaviour.isActive){
					target.GetComponent<HealthAndDamage>().ApplyDamage(damage);
				}
					
				Destroy (gameObject);
						
			} else {
					
				GetComponent<LineRenderer>().SetVertexCount(2);
				GetComponent<LineRenderer>().SetPosition(0, transform.position);
				GetComponent<LineRenderer>().SetPosition(1, target.transform.position);		
			}
		}
	}
}
