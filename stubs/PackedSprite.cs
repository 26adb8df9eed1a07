// Stand-in for the SpriteManager 2 sprite package: PackedSprite and UVAnimation. Nothing is drawn or animated; the sprite keeps what it was told; see README.
using System;
using UnityEngine;

[Serializable]
public class UVAnimation {
	public int frameCount;
	public int GetFrameCount() => frameCount;
}

public class PackedSprite : MonoBehaviour {
	public float width, height;
	public Color color = Color.white;
	public int curAnimIndex, curFrame;
	public bool paused, hidden, playing;
	public UVAnimation[] animations = new UVAnimation[0];

	public void SetSize(float w, float h) { width = w; height = h; }
	public void SetColor(Color c) => color = c;
	public void Hide(bool tf) => hidden = tf;
	public void PlayAnim(int anim, int frame) { curAnimIndex = anim; curFrame = frame; playing = true; paused = false; }
	public void PauseAnim() { paused = true; playing = false; }
	public void StopAnim() { playing = false; paused = false; curFrame = 0; }
	public UVAnimation GetCurAnim() =>
		animations != null && curAnimIndex >= 0 && curAnimIndex < animations.Length && animations[curAnimIndex] != null ? animations[curAnimIndex] : new UVAnimation();
}
