/*
 * Plays the tutorial stage with eleven text prefabs tagged "Text" and a Next button wired in, then
 * walks its steps by clicking Next and reading which texts are up. Two steps hide their text and
 * wait, the first for a placed Harvest tower and the second for a Vulcan. Along the way it checks
 * the starting energy, the energy flow and the harmless drones of step 7, and that the mothership
 * still has 2000 health at the end.
 */
using System;
using System.Linq;
using Xunit;
using UnityEngine;
using static StageScene;

// The tutorial stage (TutorialStage, TutorialButtonActions) on StageScene.
public class TutorialTests {
	public TutorialTests() { Host.Reset(1); }

	[Fact]
	public void TextsAdvanceOnNextAndWaitForAHarvestThenAVulcanTower() {
		var texts = Enumerable.Range(1, 11).Select(i => Host.Prefab(() => Make("T" + i, "Text"))).ToArray();
		GameObject next = null;
		var s = StageTests.Play(typeof(TutorialStage), (st, b) => {
			var t = (TutorialStage)b;
			t.dronePrefab = st.Prefabs["EnemyShip"]; t.spawnPosition = new Vector3(300, 0, 0); t.spawnAmount = 2;
			// Reflection fills the public fields tutorialText1 to tutorialText11 with T1 to T11,
			// matched by index.
			for (int i = 0; i < 11; i++) typeof(TutorialStage).GetField("tutorialText" + (i + 1)).SetValue(t, texts[i]);
			next = Make("Next", null, At(GuiX + 400, 300), Box(60, 30), C<TortavioGuiObject>(g => g.onClickMethodName = "NextButton"), C<TutorialButtonActions>());
		});
		// Shown joins the names of every object tagged Text, with "(Clone)" stripped, by commas.
		// An empty string means no text is up.
		string Shown() => string.Join(",", GameObject.FindGameObjectsWithTag("Text").Select(g => g.name.Replace("(Clone)", "")));
		void Next(int times = 1) { for (int i = 0; i < times; i++) Host.ClickWorld(s.GuiCamera, next.transform.position); }

		Assert.Equal(200, s.StoredEnergy);
		Assert.Equal(GameStatus.InBetweenLevels, s.Status.gameStatus);
		// T1 must appear between 0.9 s and 1.1 s of play, not before.
		StageTests.To(0.9f); Assert.Equal("", Shown());
		StageTests.To(1.1f); Assert.Equal("T1", Shown());
		Next(); Assert.Equal("T2", Shown());
		Next(); Assert.Equal("T3", Shown());
		Next(2); Assert.Equal("", Shown());   // step 3 hides its text and waits for a harvest tower
		Host.Run(2); Assert.Equal("", Shown());
		Assert.True(s.Place("Harvest", 60, 60));
		Host.Run(0.6f); Assert.Equal("T4", Shown());
		Next(3); Assert.Equal("T7", Shown());   // step 7: energy flows at 100 a second, harmless drones come
		int energy = s.StoredEnergy;
		Host.Run(3);
		// 3 s at 100 a second is 300. The 250 to 400 range allows for frame timing at the start
		// and end.
		Assert.InRange(s.StoredEnergy, energy + 250, energy + 400);
		var drones = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(2, drones.Length);
		// The drones' weapons have a modified power of 0, so they deal no damage.
		Assert.All(drones, d => Assert.Equal(0, d.GetComponent<WeaponSystem>().ModifiedPower()));
		Next(); Assert.Equal("", Shown());   // step 8 waits for a vulcan tower
		Host.Run(2); Assert.Equal("", Shown());
		Assert.True(s.Place("Vulcan", -60, 40));
		Host.Run(0.6f); Assert.Equal("T9", Shown());
		Next(2); Assert.Equal("T11", Shown());
		Next(); Assert.Equal("", Shown());
		Assert.Equal(2000, s.MotherShip.GetComponent<HealthAndDamage>().health);
	}
}
