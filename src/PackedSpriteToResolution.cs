/*
 * Sizes the attached PackedSprite once, at Start, to the screen's pixel width and height. Later
 * changes to the resolution are not applied.
 */
using UnityEngine;

public class PackedSpriteToResolution : MonoBehaviour {
  void Start () {
    GetComponent<PackedSprite>().SetSize(Screen.width, Screen.height);
  }
}
