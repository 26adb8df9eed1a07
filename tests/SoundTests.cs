using System.Linq;
using Xunit;
using UnityEngine;

// Sound channels, one-shot sounds and the music player.
public class SoundTests {
	public SoundTests() { Host.Reset(); }

	static AudioPlayOnce Sound(int subChannel, params AudioClipSet[] sets) {
		var g = new GameObject("Sound");
		g.transform.position = new Vector3(5, 6, 0);
		var p = g.AddComponent<AudioPlayOnce>();
		p.audioSubChannel = subChannel; p.audioClipSets = sets;
		return p;
	}
	static AudioClipSet Set(AudioClip clip, int chance = 100) => new AudioClipSet { clip = clip, clipChance = chance };

	[Fact]
	public void SoundsTakeFreeChannelsAndTheMusicFollowsTheStage() {
		var s = StageScene.Build(new StageScene.Options { configure = st => { st.Prefabs["AudioChannel"].tag = "Channel"; st.BGMPlayer.AddComponent<PreserveObject>(); } });
		Host.Step();
		var music = s.BGMPlayer.GetComponent<AudioSource>();
		var bgm = s.BGMPlayer.GetComponent<TortavioBGMManager>();
		Assert.Contains(music.clip, bgm.stageTracks);
		Assert.True(music.isPlaying);
		Assert.Equal(2, Enumerable.Range(0, 20).Select(_ => { bgm.PlayRandom(); return music.clip; }).Distinct().Count());
		var channels = GameObject.FindGameObjectsWithTag("Channel").Select(c => c.GetComponent<AudioSource>()).ToArray();
		Assert.Equal(18, channels.Length);

		// A pooled explosion used three times sounds each time where it was put, and goes back to its queue.
		GameObject boom = null;
		foreach (var x in new[] { 10f, 20f, 30f }) {
			var fx = s.Queue.Pop("Explosion");
			Assert.Same(boom ?? fx, fx);
			boom = fx;
			fx.transform.position = new Vector3(x, 0, 0);
			Host.Step();
			Assert.Contains(channels, c => c.isPlaying && c.clip.name == "Explosion" && c.transform.position.x == x);
			Assert.True(fx.GetComponent<TortavioQueueBehaviour>().isQueued);
		}
		Host.Run(1.1f);

		// The last set whose chance covers the 1-99 roll wins; the pitch is random within its range unless fixed.
		AudioClip a = StageScene.Clip("A", 0), b = StageScene.Clip("B", 0), held = StageScene.Clip("Held", 60);
		var once = Sound(0, Set(a), Set(b, 30));
		once.disableForQueue = true;
		var picks = Enumerable.Range(0, 300).Select(_ => { once.Play(); return (channels[0].clip, channels[0].pitch); }).ToArray();
		Assert.InRange(picks.Count(p => p.clip == b), 70, 110);
		Assert.All(picks, p => Assert.InRange(p.pitch, 0.5f, 1.5f));
		Assert.True(picks.Select(p => p.pitch).Distinct().Count() > 100);
		Assert.Equal((new Vector3(5, 6, 0), 0.5f), (channels[0].transform.position, channels[0].volume));
		once.randomizePitch = false;
		once.Play();
		Assert.Equal(1, channels[0].pitch);

		// Sub channel 1 owns 0-5, 2 owns 6-11, both then share 12-17; other sounds take any free one.
		string Busy() => string.Concat(channels.Select(c => c.isPlaying ? '1' : '0'));
		for (int i = 0; i < 13; i++) Sound(1, Set(held));
		Sound(2, Set(held));
		Sound(0, Set(held));
		Host.Step();
		Assert.Equal("111111110000111111", Busy());
		AudioListener.volume = 0;
		Sound(0, Set(held));
		Host.Step();
		Assert.Equal("111111110000111111", Busy());

		TortavioSystem.LoadLevel("MainMenu");
		Host.Step();
		Assert.True(s.BGMPlayer != null && music.isPlaying);
		Assert.Equal(bgm.defaultTrack, music.clip);
	}
}
