/*
 * Plays a jump. It spawns the jump sound, then after a quarter of gameStatus.jumpTime fades the
 * sprite in by 0.1 alpha every 0.2 s. After half of jumpTime it starts shrinking the sprite by 5%
 * every 0.05 s, with no end.
 */
using UnityEngine;
using System.Collections;

public class JumpEffect : TortavioBehaviour {
	
	public GameObject jumpAudioPrefab1;
	
	/// <summary>
	/// Starts at 0, so the sprite begins fully transparent.
	/// </summary>
	float alphaFadeValue;
	PackedSprite packedSprite;
	
	void Start() {
		packedSprite = GetComponent<PackedSprite>();
		packedSprite.SetColor(new Color(1, 1, 1, alphaFadeValue));
		Instantiate(jumpAudioPrefab1);
		StartCoroutine(JumpStart());
	}
	
	IEnumerator JumpStart () {
		yield return new WaitForSeconds(gameStatus.jumpTime * 0.25f);
		StartCoroutine(JumpAlpha());
		yield return new WaitForSeconds(gameStatus.jumpTime * 0.25f);
		StartCoroutine(JumpResize());
	}
	
	IEnumerator JumpAlpha () {
		yield return new WaitForSeconds(0.2f);
		alphaFadeValue += 0.1f;
		packedSprite.SetColor(new Color(1, 1, 1, alphaFadeValue));
		if (alphaFadeValue < 1) {
			StartCoroutine(JumpAlpha());
		}
	}
	
	IEnumerator JumpResize () {
		yield return new WaitForSeconds(0.05f);
		packedSprite.width -= packedSprite.width * 0.05f;
		packedSprite.height -= packedSprite.height * 0.05f;
		StartCoroutine(JumpResize());
	}
	
	
	
}
