/*
 * Shows a paused sprite for the saved StageEvolution: values 1 to 4 play indexes 0 to 3, and any
 * other value only pauses the current animation.
 */
using UnityEngine;

public class TortavioBackgroundManager : MonoBehaviour
{
	private PackedSprite packedSprite;
	
	void Start()
	{
		packedSprite = GetComponent<PackedSprite>();
		switch (PlayerPrefs.GetInt("StageEvolution"))
		{
			case 1: packedSprite.PlayAnim(0,0); break;
			case 2: packedSprite.PlayAnim(0,1); break;
			case 3: packedSprite.PlayAnim(0,2); break;
			case 4: packedSprite.PlayAnim(0,3); break;
		}
		packedSprite.PauseAnim();
	}
}
