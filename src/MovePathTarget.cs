/*
 * Creates six empty child objects on Start as waypoints around this object. They form two columns
 * 200 units to the left and right, at heights 50 below, level and 50 above.
 */
using UnityEngine;

public class MovePathTarget : MonoBehaviour 
{
    private int nodeDistance = 200;
    private int nodeHeight = 50;

    [HideInInspector]
    public GameObject[] movePathNodes = new GameObject[6];


	void Start() 
    {
        SetNode(0, transform.position.x - nodeDistance, transform.position.y - nodeHeight);
        SetNode(1, transform.position.x + nodeDistance, transform.position.y - nodeHeight);
        SetNode(2, transform.position.x - nodeDistance, transform.position.y);
        SetNode(3, transform.position.x + nodeDistance, transform.position.y);
        SetNode(4, transform.position.x - nodeDistance, transform.position.y + nodeHeight);
        SetNode(5, transform.position.x + nodeDistance, transform.position.y + nodeHeight);
	}

    private void SetNode(int node, float x, float y)
    {
        movePathNodes[node] = new GameObject();
        movePathNodes[node].name = "MovePathNode" + node;
        // Parenting makes the nodes follow this object once placed.
        movePathNodes[node].transform.parent = transform;
        movePathNodes[node].transform.position = new Vector3(x, y, transform.position.z);
        movePathNodes[node].transform.rotation = transform.rotation;
    }
}
