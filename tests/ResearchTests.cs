/*
 * Drives a built research screen through topic selection and purchases, starting with 1500
 * credits. It then checks the ResearchSystem.UnlockResearch prerequisite table one missing
 * prerequisite at a time. Last, it checks that CreditSystem.RemoveCredits stops at zero.
 */
using Xunit;
using UnityEngine;
using static ProfileAndMenuTests;
using static StageScene;

// The research screen; the ResearchSystem prerequisite table and the CreditSystem floor.
public class ResearchTests {
	public ResearchTests() { Host.Reset(); }

	const string Hull = "Research_MotherShip_HullStrength", Hangar = "Research_MotherShip_Hangar";

	/// <summary>
	/// Builds a display object whose tag and name are both set to tag, with a NumberSystem drawing
	/// from the digits prefab and a component T.
	/// </summary>
	static GameObject Number<T>(string tag, GameObject digits) where T : Component => Make(tag, tag, C<NumberSystem>(n => n.numbersPrefab = digits), C<T>());
	static string Text(string tag) => TowerMenuTests.Text(GameObject.FindGameObjectWithTag(tag));

	[Fact]
	public void ResearchScreenShowsTopicsAndBuysLevelsOnlyWhenAllowed() {
		PlayerPrefs.SetInt("Credits", 1500);
		Camera cam = null;
		GameObject buy = null, back = null;
		PackedSprite[] frames = new PackedSprite[2];
		ColorPulse pulse = null;
		PackedSprite glow = null;
		Host.Scene(() => {
			cam = Cam();
			var digits = TowerMenuTests.Digits();
			var price = Host.Prefab(() => Number<ResearchCreditPrice>("Price", digits));
			var times = Host.Prefab(() => Number<ResearchTotalAmount>("Times", digits));
			new GameObject { tag = "ResearchTerminal" }.AddComponent<ResearchTerminal>().defaultResearchDataText = Blank("Default", "Data");
			for (int i = 0; i < 2; i++) {
				var t = Button<ResearchButtonAction>("ResearchPressed", i * 2 - 4);
				frames[i] = t.AddComponent<PackedSprite>();
				var r = t.GetComponent<ResearchButtonAction>();
				r.researchTopic = i == 0 ? Hull : Hangar;
				r.researchData = Blank(r.researchTopic, "Data"); r.researchPrice = price; r.researchTimes = times;
			}
			buy = Button<ResearchTopicButton>("ButtonPressed", 0);
			back = Button<ResearchMenuButtonActions>("BackButton", 2);
			Number<CreditsAmount>("Credits", digits);
			var line = new GameObject("Line");
			glow = line.AddComponent<PackedSprite>();
			pulse = line.AddComponent<ColorPulse>();
			pulse.color1 = new Color(0, 0, 1); pulse.color2 = new Color(1, 0, 0);
			var l = line.AddComponent<ResearchLine>(); l.topic1 = Hull; l.topic2 = Hangar;
		});
		void Press(GameObject b, int times = 1) { for (int i = 0; i < times; i++) Click(cam, b); Host.Step(); }
		(string, string, string, string, int, int) Shown() {
			var data = GameObject.FindGameObjectsWithTag("Data");
			return (data.Length == 1 ? data[0].name : "several", Text("Price"), Text("Times"), Text("Credits"), frames[0].curFrame, frames[1].curFrame);
		}

		Host.Step();
		Assert.False(pulse.enabled);
		Press(frames[1].gameObject);
		// Selecting a topic only shows its data, a price of 500 and a bought count of 0; no
		// credits move.
		Assert.Equal((Hangar + "(Clone)", "500", "0", "1500", 0, 0), Shown());
		Press(buy); // the Hangar needs Hull Strength first
		Assert.Equal((Hangar + "(Clone)", "500", "0", "1500", 0, 0), Shown());

		Press(frames[0].gameObject);
		Press(buy);
		// One Hull Strength purchase at 200 leaves 1500 - 200 = 1300 credits and a count of 1, and
		// the Hull button's frame becomes 1.
		Assert.Equal((Hull + "(Clone)", "200", "1", "1300", 1, 0), Shown());
		Press(buy, 5); // level 5 is the top: the sixth purchase is refused with credits to spare
		// Four more purchases reach level 5 and cost 4 × 200 = 800, leaving 500. The frame becomes
		// 2 at the top level.
		Assert.Equal((Hull + "(Clone)", "200", "5", "500", 2, 0), Shown());
		Assert.False(pulse.enabled);

		Press(frames[1].gameObject);
		Press(buy, 2); // the second costs 500 with 0 left
		// Hangar's first purchase takes the 500 that were left. The second is refused at 0
		// credits, and the Hangar frame becomes 1.
		Assert.Equal((Hangar + "(Clone)", "500", "1", "0", 2, 1), Shown());
		// The line linking the two topics starts pulsing only once both are bought, and its colour
		// changes from one step to the next.
		Assert.True(pulse.enabled);
		Color before = glow.color;
		Host.Step();
		Assert.NotEqual(before, glow.color);

		Press(back);
		Assert.Equal("StageSelectScreen", Host.LoadedLevel);
	}

	[Fact]
	public void EachResearchNeedsAllItsPrerequisites() {
		// Each rule reads skill=prerequisites, and the research name is "Research_" plus that
		// skill.
		foreach (string rule in new[] { "MotherShip_Hangar=MotherShip_HullStrength", "MotherShip_Turrets=MotherShip_HullStrength,MotherShip_Fusion",
			"MotherShip_Shields=MotherShip_Fusion", "Tower_Solar=Tower_Harvest,Tower_Power", "Tower_Missile=Tower_Vulcan", "Tower_AntMissile=Tower_Missile",
			"Tower_Plasma=Tower_Vulcan,Tower_Laser", "Tower_Emp=Tower_Plasma", "Tower_Shield=Tower_Laser", "Tower_Matter=Tower_Missile,Tower_Plasma", "Tower_Recharge=Tower_Matter" }) {
			string skill = "Research_" + rule.Split('=')[0];
			string[] needs = rule.Split('=')[1].Split(',');
			// For each prerequisite the saved prefs are cleared and every other prerequisite is
			// set. That leaves this one alone missing, so the unlock has to fail.
			foreach (string missing in needs) {
				PlayerPrefs.DeleteAll();
				foreach (string n in needs) if (n != missing) PlayerPrefs.SetInt("Research_" + n, 1);
				Assert.False(ResearchSystem.UnlockResearch(skill), skill + " without " + missing);
			}
			// After the loop only the last prerequisite is still missing, so setting it completes
			// the set.
			PlayerPrefs.SetInt("Research_" + needs[^1], 1);
			Assert.True(ResearchSystem.UnlockResearch(skill), skill);
		}
	}

	[Fact]
	public void RemovingMoreCreditsThanHeldLeavesZero() {
		CreditSystem.AddCredits(100);
		// RemoveCredits returns the balance that is left: 100 - 30 = 70.
		Assert.Equal(70, CreditSystem.RemoveCredits(30));
		// Taking 500 from 70 would give -430, but the balance stops at 0.
		CreditSystem.RemoveCredits(500);
		Assert.Equal(0, CreditSystem.GetAmount());
	}
}
