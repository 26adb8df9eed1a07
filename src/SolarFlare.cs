/*
 * Drifts 500 units along x and, after explodeTiming seconds, bursts. It scatters five pooled
 * explosions, damages every Tower-tagged object and the MotherShip-tagged objects, then destroys
 * itself. The ColorPulse is cached in Awake so that Start can pass it the two colours.
 */
using UnityEngine;
using System.Collections;

public class SolarFlare : TortavioBehaviour 
{
    public int damageAmount = 200;
    public float speed = 50;
    public float explodeTiming = 3;
    public string explosionType;
    public Color color1;
    public Color color2;

    private Vector3 target;
    private ColorPulse colorPulse;


    protected override void Awake()
    {
        base.Awake();
        colorPulse = GetComponent<ColorPulse>();
    }

	// Use this for initialization
	void Start () 
    {
        colorPulse.color1 = color1;
        colorPulse.color2 = color2;

        target = transform.position;
        target.x += 500;

        StartCoroutine(Explode());
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
	}

    private IEnumerator Explode()
    {
        yield return new WaitForSeconds(explodeTiming);

        for (int i = 0; i < 5; i++)
        {
            GameObject explosion = queueSystem.Pop(explosionType);

            // Each explosion is placed up to 100 units off the flare's position on x and y.
            float randX = Random.Range(-100f, 100f);
            float randY = Random.Range(-100f, 100f);

            explosion.transform.position = new Vector3(transform.position.x + randX, transform.position.y + randY, transform.position.z);
        }

        GameObject[] towers = GameObject.FindGameObjectsWithTag("Tower");
        foreach(GameObject g in towers)
        {
            // Every object tagged Tower must carry HealthAndDamage.
            g.GetComponent<HealthAndDamage>().ApplyDamage(damageAmount);
        }

        GameObject[] damagePoints = GameObject.FindGameObjectsWithTag("MotherShip");
        foreach (GameObject g in damagePoints)
        {
            // Integer division gives the mothership a tenth of the damage, so 200 becomes 20 and
            // 205 also becomes 20.
            g.GetComponent<HealthAndDamage>().ApplyDamage(damageAmount / 10);
        }

        Destroy(gameObject);
    }
}
