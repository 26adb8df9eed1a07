using UnityEngine;


public class PowerConnection : TortavioBehaviour {

	public GameObject target;

	LineRenderer lineRenderer;

	// Use this for initialization
	void Start () {
		lineRenderer = (LineRenderer) GetComponent(typeof(LineRenderer));
	}
	
	// Update is called once per frame
	void Update () {
		// True for an unset or destroyed target; returning skips reading its transform.
		if(!target) {
			Destroy(this.gameObject);
			return;
		}

		lineRenderer.SetVertexCount(2);
		lineRenderer.SetPosition(0, this.transform.position);
		lineRenderer.SetPosition(1, target.transform.position);
	}
}
