using UnityEngine;
using System.Collections;

/// <summary>
/// After a delay, turns the object by rotationAngle about its z axis, smoothly over about one
/// second. With oneShot off, it repeats.
/// </summary>
public class SlowRotate : MonoBehaviour 
{
    public float rotationDelay;
    public bool randomDelay;
    public float rotationDelayMin;
    public float rotationDelayMax;
    public bool randomRotation;
    public int rotationAngle = -90;
    public bool oneShot = true;


	// Use this for initialization
	void Start () 
    {
        if (randomDelay)
        {
            // Chosen once in Start, so repeated rotations reuse the same delay.
            rotationDelay = Random.Range(rotationDelayMin, rotationDelayMax);
        }

        StartCoroutine(Rotate());
	}
	
    private IEnumerator Rotate()
    {
        yield return new WaitForSeconds(rotationDelay);

        // Replaces rotationAngle with a whole number from 0 to 359 on each turn.
        if (randomRotation)
            rotationAngle = Random.Range(0, 360);

        Quaternion oldRotation = transform.rotation;
        // Rotate is applied only to read the target orientation. The first loop pass restores the
        // old rotation before a frame is drawn.
        transform.Rotate(0, 0, rotationAngle);
        Quaternion newRotation = transform.rotation;

        float t = 0;
        while (t <= 1)
        {
            transform.rotation = Quaternion.Slerp(oldRotation, newRotation, t);

            yield return null;

            // t grows by frame time, so the turn lasts about one second whatever the angle.
            t += Time.deltaTime;
        }
        // Sets the exact end orientation, since the loop ends before t reaches exactly 1.
        transform.rotation = newRotation;

        if (!oneShot)
        {
            StartCoroutine(Rotate());
        }
	}
}
