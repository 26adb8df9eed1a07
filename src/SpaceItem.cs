/*
 * Empty component that adds no behaviour of its own.
 */
using UnityEngine;

public class SpaceItem : MonoBehaviour {
}
