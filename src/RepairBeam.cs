/*
 * Draws a line from the target to this object's parent, and after shootingTime seconds adds repair
 * health to the target and destroys itself, or destroys itself at once if the target is gone.
 */
using UnityEngine;

public class RepairBeam : MonoBehaviour
{
    public GameObject target;
    public float shootingTime = 1.5f;
    private float shootingTimer;
    public int repair;

    private LineRenderer lineRenderer;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }

    void Update()
    {
        // Unity's bool conversion is false for destroyed objects as well as null.
        if (!target)
        {
            Destroy(gameObject);
            return;
        }

        shootingTimer += Time.deltaTime;
        // With the default 1.5, the repair lands on the first frame at or past 1.5 seconds.
        if (shootingTimer >= shootingTime)
        {
            target.GetComponent<HealthAndDamage>().IncreaseHealth(repair);
            Destroy(this.gameObject);
        }

        lineRenderer.SetVertexCount(2);
        lineRenderer.SetPosition(0, target.transform.position);
        // Needs a parent transform.
        lineRenderer.SetPosition(1, transform.parent.transform.position);
    }
}
