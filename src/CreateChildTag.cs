/*
 * Builds, in Awake, an empty child object that carries tagName and copies this object's position
 * and rotation. tagName must be set before Awake and must be a tag Unity already knows.
 */
using UnityEngine;

public class CreateChildTag : MonoBehaviour {
	public string tagName;
  private GameObject tagObject;
  
  void Awake() {
    tagObject = new GameObject();
    tagObject.name = "ChildTagObject";
    tagObject.tag = tagName;
    tagObject.transform.parent = transform;
    tagObject.transform.position = transform.position;
    tagObject.transform.rotation = transform.rotation;
  }
}
