/*
 * Spawns each configured prefab at this object's position plus its offset and parents it here.
 */
using UnityEngine;

[System.Serializable]
public class Attachable
{
    public GameObject attachPrefab;
    public Vector3 offset;
}

public class AttachModules : TortavioBehaviour
{
    public Attachable[] attachables;


	// Use this for initialization
	void Start ()
    {
        foreach (Attachable a in attachables)
        {
            // The offset is added on world axes and is not turned by this object's rotation.
            Vector3 offsetPos = new Vector3(transform.position.x + a.offset.x, transform.position.y + a.offset.y, transform.position.z + a.offset.z);
            GameObject child = Instantiate(a.attachPrefab, offsetPos, Quaternion.identity) as GameObject;
            child.transform.parent = transform;
        }
	}
}
