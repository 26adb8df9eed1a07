using UnityEngine;

public class EmpowerBeam : MonoBehaviour {
	
	public GameObject target;
	
	private float shootingTimer;
	public float shootingTime = 1.5f;

	public int empower;
	
	private LineRenderer lineRenderer;
	
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
		
	}
	
	void Update () {
		// A destroyed base tests false, so the beam vanishes without empowering.
		if (!target) {
			Destroy(gameObject);
			return;
		}
		
		//----- Shooting -----
		//Shoot the target until shooting timer is up, then destroy this shooting instance.
		shootingTimer += Time.deltaTime;
		if (shootingTimer >= shootingTime) {
			target.GetComponent<BaseSystem>().Empower(empower);
			// Destroy waits until frame end, so Empower fires once and the beam still draws.
			Destroy(this.gameObject);
		}
		//--- END Shooting ---
		
		//----- Laser Sight -----
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetPosition(0, target.transform.position);
		lineRenderer.SetPosition(1, transform.parent.transform.position);
		//--- END Laser Sight ---
	}
}
