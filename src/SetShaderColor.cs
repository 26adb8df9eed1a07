using UnityEngine;

/// <summary>
/// Applies the color once at Start. It uses the PackedSprite's own color when one is attached and
/// falls back to the renderer's material color otherwise.
/// </summary>
public class SetShaderColor : MonoBehaviour {
	public Color color;

  void Start () {
    if (GetComponent<PackedSprite>()) {
      GetComponent<PackedSprite>().SetColor(color);          
    } else {
      // Reading renderer.material gives this object its own copy of the material, so the color
      // does not spread to other objects that share it.
      renderer.material.color = color;
    }
  }
}
