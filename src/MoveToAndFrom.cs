/*
 * Moves the object from its current position to movePoint, waits waitTime seconds, then sends it
 * back to spawnPoint and stops for good. Update moves the object and detects arrival, and the
 * ChangePoint coroutine swaps the destination after the wait.
 */
using UnityEngine;
using System.Collections;

public class MoveToAndFrom : TortavioBehaviour
{
    public Vector3 spawnPoint;
    public Vector3 movePoint;
    public float waitTime;

    /// <summary>
    /// Units per second.
    /// </summary>
    private float speed = 5;
    private Vector3 destination;
    private bool isMoving = true;
    private bool hasReachedDestination;
    private int moveCount = 0;


    void Start() 
	{
        destination = movePoint;
	}

    void Update()
    {
        if (isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * speed);

            if (!hasReachedDestination)
            {
                // Has reached destination?
                float dist = Vector3.Distance(transform.position, destination);
                // Arrival is declared within 5 units, and movement halts there without snapping to
                // the exact point.
                if (dist < 5)
                {
                    hasReachedDestination = true;
                    isMoving = false;

                    // Has moved x amount of times?
                    if (moveCount < 1)
                    {
                        // moveCount is 0 only after the first arrival, so there is a single return
                        // trip.
                        StartCoroutine(ChangePoint());
                    }
                }
            }
        }
    }

    private IEnumerator ChangePoint()
    {
        yield return new WaitForSeconds(waitTime);

        destination = spawnPoint;
        hasReachedDestination = false;
        isMoving = true;
        moveCount++;
    }
}
