/*
 * Round-end tests on an enemy-free stage that starts with 1000 energy. Gathering the required jump
 * energy wins the round and fades the mothership while the jump effect plays. Later it shows the
 * game-over screen and unlocks Stage1-2. Destroying the mothership fails the round, with eight
 * blasts and no unlock.
 */
using UnityEngine;
using Xunit;

public class RoundEndTests {
	public RoundEndTests() { Host.Reset(); }

	// A stage without enemies; the jump effect, game-over screen and destruction blasts carry tags to be counted.
	static StageScene.Stage Stage(int requiredJumpEnergy = 5000) {
		var blast = Host.Prefab(() => new GameObject("Blast") { tag = "Blast" });
		var s = StageScene.Build(new StageScene.Options { startEnergy = 1000, requiredJumpEnergy = requiredJumpEnergy, waves = new SpawnWaves[0],
			configure = st => {
				st.Prefabs["Jump"].tag = "Jump";
				st.Prefabs["CompleteDestruction"].GetComponent<CompleteDestruction>().explosionPrefab = blast; } });
		Host.Step();
		return s;
	}

	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

	[Fact]
	public void MotherShipJumpsOnceItHoldsTheRequiredEnergy() {
		var s = Stage(1101);
		Host.Run(6);
		// Energy grows from 1000 to 1100 over 6 s, one short of 1101, so no jump starts.
		Assert.Equal(1100, s.StoredEnergy);
		Assert.Equal(GameStatus.InBetweenLevels, s.Status.gameStatus);
		Assert.Equal(0, Count("Jump"));

		Host.Reset();
		s = Stage(1100);
		var sprite = s.MotherShip.GetComponent<PackedSprite>();
		// With 1100 required, the goal is met within 5.1 s and the status turns to gameWin.
		Host.Run(5.1f);
		Assert.Equal(GameStatus.gameWin, s.Status.gameStatus);
		var jump = GameObject.FindGameObjectWithTag("Jump").GetComponent<PackedSprite>();
		Host.Run(1);
		float alpha = sprite.color.a;
		Assert.True(alpha < 1);
		Host.Run(2);
		Assert.True(sprite.color.a < alpha);
		Assert.True(jump.color.a > 0);
		// Until the jump ends, the next stage stays locked, the main screen stays, and no
		// game-over screen exists.
		Assert.False(StageUnlockSystem.IsStageUnlocked("Stage1-2"));
		Assert.True(s.MainScreen);
		Assert.Equal(0, Count("GameOver"));
		Host.Run(5.5f);
		Assert.Equal(GameStatus.MissionSuccessfull, s.Status.gameStatus);
		Assert.True(jump.width < 200);
		Assert.Equal(1, Count("GameOver"));
		Assert.False(s.MainScreen);
		Assert.True(StageUnlockSystem.IsStageUnlocked("Stage1-2"));
	}

	[Fact]
	public void DestroyedMotherShipFailsTheRound() {
		var s = Stage();
		s.MotherShip.GetComponent<HealthAndDamage>().ApplyDamage(5000);
		Host.Step();
		Assert.False(s.MotherShip);
		// The status is compared with the integer value of the Failing state.
		Assert.Equal((int)GameStatus.gameStatusState.Failing, s.Status.gameStatus);
		Host.Run(1.6f);
		// 1.6 s after the loss eight blasts exist, and the failure screen has not appeared yet.
		Assert.Equal(8, Count("Blast"));
		Assert.Equal(0, Count("GameOver"));
		Host.Run(1.5f);
		Assert.Equal(GameStatus.MissionFailed, s.Status.gameStatus);
		Host.Run(1);
		Assert.Equal(1, Count("GameOver"));
		Assert.False(s.MainScreen);
		Assert.False(StageUnlockSystem.IsStageUnlocked("Stage1-2"));
	}
}
