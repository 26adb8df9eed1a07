// The host's part of a stage: build the scene, place towers through the tower buttons with the
// mouse, run the round and report it.
// Usage: dotnet run --project example -- [--tower TYPE:X,Y]... [--seconds N]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	/// <summary>
	/// Reads numbers with the invariant culture, so "1.5" parses the same on any locale; text that
	/// is not a number throws FormatException, which the catch in Main turns into the usage
	/// message.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static int Main(string[] args) {
		var towers = new List<(string type, float x, float y)>();
		float seconds = 60;
		try {
			for (int i = 0; i < args.Length; i++) {
				// Each --tower takes the next argument as TYPE:X,Y, so "Laser:100,-50" adds
				// ("Laser", 100, -50); a missing argument or part throws IndexOutOfRangeException,
				// handled like a bad number.
				if (args[i] == "--tower") { var a = args[++i].Split(':'); var xy = a[1].Split(','); towers.Add((a[0], F(xy[0]), F(xy[1]))); }
				else if (args[i] == "--seconds") seconds = F(args[++i]);
				else throw new FormatException(args[i]);
			}
		} catch (Exception) {
			Console.Error.WriteLine("usage: example [--tower TYPE:X,Y]... [--seconds N]   TYPE: " + string.Join(", ", StageScene.TowerTypes));
			// Exit code 2 for any argument error, before any scene is built.
			return 2;
		}

		Host.Reset(1);
		// The tower menu offers only researched towers: research the ones asked for.
		var options = new StageScene.Options();
		// A type missing from TowerResearch gets no research, so it has no menu button and is
		// reported as "no such tower button" below.
		foreach (var t in towers) if (StageScene.TowerResearch.TryGetValue(t.type, out var key)) options.research[key] = 1;
		var stage = StageScene.Build(options);
		Host.Step(); Host.Step();   // Start: the mothership arrives, TowerMenuDisplay makes the buttons

		foreach (var (type, x, y) in towers) {
			// Place clicks the button without checking it, so types with no button are skipped
			// here first.
			if (!stage.Button(type)) { Console.WriteLine($"{type}: no such tower button"); continue; }
			// Energy is read before placing so a failure can be put down to too little energy; if
			// there was enough, the message names the other causes.
			int before = stage.StoredEnergy;
			bool built = stage.Place(type, x, y);
			int cost = GameSettings.TowerCost(type);
			Console.WriteLine($"t={Time.time,5:F1}s place {type} at ({x},{y}): " + (built ? $"built, cost {cost}"
				: before < cost ? $"not built: too little energy for {cost}" : "not built: no power node in range with a free link, or the spot is blocked") +
				$"; stored energy {before} -> {stage.StoredEnergy}");
		}

		// Runs to each multiple of 5 seconds after the current time and reports there: from t=0.1,
		// floor(0.02 + 1) * 5 gives 5, then 10, 15... up to seconds, with 1e-3 slack for float
		// drift.
		for (float next = (float)Math.Floor(Time.time / 5 + 1) * 5; next <= seconds + 1e-3 && !Host.QuitRequested; next += 5) {
			Host.Run(next - Time.time);
			Report(stage);
		}
		// A last stretch for a length that is not a multiple of 5: with 12 seconds the reports
		// fall at 5 and 10, then this runs 2 more seconds and reports at 12.
		if (Time.time < seconds - 1e-3) { Host.Run(seconds - Time.time); Report(stage); }

		// Jumping and Failing are counted as the outcome already reached, not as still playing.
		var state = (GameStatus.gameStatusState)stage.Status.gameStatus;
		string outcome = state == GameStatus.gameStatusState.Jumped || state == GameStatus.gameStatusState.Jumping ? "won (the mothership jumped)"
			: state == GameStatus.gameStatusState.Failed || state == GameStatus.gameStatusState.Failing ? "failed (the mothership was destroyed)"
			: "still playing";
		Console.WriteLine($"outcome after {Time.time:F1}s: {outcome}; enemy ships killed {stage.Score.enemyShipsKilled}, " +
			$"towers built {stage.Score.towersBuilt}, lost {stage.Score.towersLost}, energy acquired {stage.Score.totalAcquiredEnergy}, used {stage.Score.totalUsedEnergy}");
		return 0;
	}

	static void Report(StageScene.Stage stage) {
		var ms = stage.MotherShip;
		// Groups towers by type in name order, for example "Laser:2(1 powered) Power:1(1
		// powered)".
		var towers = string.Join(" ", stage.Towers().GroupBy(t => t.towerType).OrderBy(g => g.Key)
			.Select(g => $"{g.Key}:{g.Count()}({g.Count(t => t.IsPowered())} powered)"));
		// Adds the baseEnergyAmount of every object tagged Energy.
		int left = GameObject.FindGameObjectsWithTag("Energy").Sum(r => r.GetComponent<Resource>().baseEnergyAmount);
		// Health is printed as 0 once no object tagged MotherShip is found.
		Console.WriteLine($"t={Time.time,5:F1}s energy {stage.StoredEnergy,5}/{stage.Win.requiredJumpEnergy} resource left {left,5} mothership health {(ms ? ms.GetComponent<HealthAndDamage>().health : 0),5}" +
			$" enemies {GameObject.FindGameObjectsWithTag("Enemy").Length,2} killed {stage.Score.enemyShipsKilled,2} towers [{towers}] state {(GameStatus.gameStatusState)stage.Status.gameStatus}");
	}
}
