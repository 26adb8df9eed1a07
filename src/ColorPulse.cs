using UnityEngine;

/// <summary>
/// While enabled, pulses the object's colour from color1 to color2 and back, on its PackedSprite
/// where it has one, else on its material.
/// </summary>
public class ColorPulse : MonoBehaviour {
	public Color color1;
	public Color color2;
	// Seconds from one colour to the other.
	public float pulseTime = 1.0f;

	private float pulse;

	void Update() {
		pulse += Time.deltaTime / pulseTime;
		// 0 to 1 and back to 0 every two pulseTimes.
		float t = 1 - Mathf.Abs(pulse % 2 - 1);
		Color color = Color.Lerp(color1, color2, t);
		PackedSprite packedSprite = GetComponent<PackedSprite>();
		if (packedSprite) {
			packedSprite.SetColor(color);
		} else {
			renderer.material.color = color;
		}
	}
}
