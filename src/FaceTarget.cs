/*
 * Each frame while active, turns the object to face away from its target along the target-to-self
 * direction.
 */
using UnityEngine;

public class FaceTarget : TortavioBehaviour 
{
    [HideInInspector]
    public GameObject target;


    void Update()
    {
        if (isActive && target)
        {
            // The look vector's z is replaced with this object's own z coordinate, and the current
            // negative forward serves as the up hint.
            Vector3 pos = transform.position - target.transform.position;
            pos.z = transform.position.z;
            transform.rotation = Quaternion.LookRotation(pos.normalized, -transform.forward);
        }
    }
}
