/*
 * Each frame, moves the object toward the object tagged MotherShip at 5 units per second, and
 * destroys it once it is within 30 units.
 */
using UnityEngine;

public class MoveToMotherShip : TortavioBehaviour 
{
    private float speed = 5;

    private EngineSystem engineSystem;
    private GameObject mothership;


	// Use this for initialization
	void Start ()
    {
        // Looked up once, so later frames keep using this reference.
        mothership = GameObject.FindGameObjectWithTag("MotherShip");
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.position = Vector3.MoveTowards(transform.position, mothership.transform.position, Time.deltaTime * speed);
        
        float dist = Vector3.Distance(transform.position, mothership.transform.position);
        if (dist < 30)
        {
            Destroy(gameObject);
        }
    }
}
