/*
 * Feeds results straight into MainDisplayManager.SetResult two seconds after a fresh scene, then
 * checks the result label one frame later and the score records in the prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DisplayTests
{
	private static MainDisplayManager Display()
	{
		Play.Fresh();
		Play.Lines("wait 2");
		return Play.Get<MainDisplayManager>("MainDisplay");
	}

	[Fact]
	public void ClearScoresPointsAndBonusFailScoresDepthTimesPoints()
	{
		MainDisplayManager display = Display();
		display.SetResult(2, 0, 3, 4, true);
		// With these arguments a cleared run scores 1,516 and a failed one 72.
		Assert.Contains("label 120,20 ゲームクリア　得点：1,516", Play.Lines("wait 0.02"));
		display.SetResult(1, 120.5f, 3, 0, false);
		Assert.Contains("label 120,20 ゲーム失敗　得点：72", Play.Lines("wait 0.02"));
	}

	[Fact]
	public void ResultsRankIntoSevenPlacesAndOnlyRankedOnesAreSaved()
	{
		MainDisplayManager display = Display();
		display.SetResult(0, 1, 1, 0, false);
		Assert.False(File.Exists("PlayerPrefs.txt"));
		// Saved records end in the first argument's 2 after the shown score: 702 is 70. Once the
		// seven places are full, another 10 ties the seventh and changes nothing. A 40 goes in
		// after the existing 40, as the marker in the fifth slot shows, and pushes the seventh
		// place to 20.
		for (int point = 1; point <= 7; point++) display.SetResult(2, 10, point, 0, false);
		Assert.Contains("UserPrefs_ScoreRecord1\t702", File.ReadAllText("PlayerPrefs.txt"));
		display.SetResult(2, 10, 1, 0, false);
		Assert.Contains("UserPrefs_ScoreRecord7\t102", File.ReadAllText("PlayerPrefs.txt"));
		display.SetResult(2, 10, 4, 0, false);
		string screen = Play.Lines("wait 0.02");
		Assert.Contains("label 120,62  / 70 / 60 / 50 / 40 / 40 / 30 / 20", screen);
		Assert.Contains("label 245,62  /  /  /  /  / <更新", screen);
		Assert.Contains("UserPrefs_ScoreRecord7\t202", File.ReadAllText("PlayerPrefs.txt"));
	}
}
