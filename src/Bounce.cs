/*
 * Moves the object back and forth along x (or along y if only yAxis is set) between its start
 * position minus and plus distance, at speed units per second. The start position is captured once
 * in Start. Update steps the position and reverses direction at each bound.
 */
using UnityEngine;

public class Bounce : TortavioBehaviour
{
    public bool xAxis;
    public bool yAxis;
    public float speed = 10;
    public float distance = 3;
    private float initialX;
    private float initialY;

    /// <summary>
    /// A value of 1 means moving toward the plus bound and -1 toward the minus bound.
    /// </summary>
    private int sign = 1;


	// Use this for initialization
	void Start ()
    {
        initialX = transform.position.x;
        initialY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 pos = transform.position;

        // The x axis takes precedence when both flags are set.
        if (xAxis)
        {
            if (sign == 1)
            {
                pos.x += Time.deltaTime * speed;

                // If this frame's step would reach or pass the bound, the position is left
                // unchanged and only the direction flips, so the object stops short of the bound.
                // With speed 10 at 60 frames per second, each step is about 0.17 units.
                if (pos.x < initialX + distance)
                {
                    transform.position = pos;
                }
                else
                {
                    sign = -1;
                }
            }
            else
            {
                pos.x -= Time.deltaTime * speed;

                if (pos.x > initialX - distance)
                {
                    transform.position = pos;
                }
                else
                {
                    sign = 1;
                }
            }
        }
        else if (yAxis)
        {
            if (sign == 1)
            {
                pos.y += Time.deltaTime * speed;

                if (pos.y < initialY + distance)
                {
                    transform.position = pos;
                }
                else
                {
                    sign = -1;
                }
            }
            else
            {
                pos.y -= Time.deltaTime * speed;

                if (pos.y > initialY - distance)
                {
                    transform.position = pos;
                }
                else
                {
                    sign = 1;
                }
            }
        }
    }
}
