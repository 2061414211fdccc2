/*
 * Exercises enemy placement and enemy life through EnemyMother and the per-part vitals. Deployed
 * and Step find newly placed roots by diffing the children of the four shaft anchors before and
 * after one StepSequence call. Spawn copies a prefab out of a public EnemyMother field by
 * reflection and then calls EnemyAction.ShaftStarted. Scores are read back through the player
 * display.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	private static readonly string[] Anchors = { "ShaftAnchorE", "ShaftAnchorS", "ShaftAnchorW", "ShaftAnchorN" };

	private static List<Transform> Deployed() =>
		Play.All<Transform>().Where(t => t.parent && Anchors.Contains(t.parent.gameObject.name)).ToList();

	/// <summary>One call of StepSequence, and the roots it placed.</summary>
	private static List<Transform> Step(EnemyMother mother, float depth)
	{
		List<Transform> before = Deployed();
		mother.StepSequence(depth);
		return Deployed().Except(before).ToList();
	}

	[Fact]
	public void PlacementFollowsTheDepthTableOneRowACall()
	{
		Play.Fresh();
		Play.Lines("wait 0.1");
		EnemyMother mother = Play.Get<EnemyMother>("GameShaft");
		mother.StartCoroutine(mother.StartSequence());
		Dictionary<int, List<Transform>> rows = new Dictionary<int, List<Transform>>();
		int target = 30;
		// At depth 0 rows come only up to 41 ahead: 30 to 40.
		for (int i = 0; i < 10; i++) {
			List<Transform> row = Step(mother, 0);
			// The pre-increment keys each non-empty row at target + 2, so the first row lands at
			// 32 and Names(depth) reads rows[depth + 2]. Six rows therefore mean depths 30 to 40.
			if (row.Count > 0) rows[target += 2] = row;
		}
		Assert.Equal(6, rows.Count);
		// At depth 1000 each call stores its row, empty or not, at keys 44 to 462; the next call
		// places nothing, so the table ends there.
		for (int i = 0; i < 210; i++) rows[target += 2] = Step(mother, 1000);
		Assert.Empty(Step(mother, 1000));
		string Names(int depth) => string.Join(",", rows[depth + 2].Select(t => t.gameObject.name.Replace("(Clone)", "")));

		Assert.Equal("EnemyRing", Names(30));
		Transform ring = rows[32][0];
		Assert.Equal("ShaftAnchorS", ring.parent.gameObject.name);
		Assert.Equal(-30, ring.localPosition.y, 3);
		Assert.Equal("EnemyMini", Names(32));
		Assert.Equal("EnemyCenter", Names(50));
		Assert.Equal("ShaftAnchorE", rows[52][0].parent.gameObject.name);
		Assert.Equal("EnemyLid", Names(150));
		Assert.Equal("EnemyDome", Names(152));
		Assert.Equal("EnemyTurner", Names(302));
		Assert.Equal("EnemyRing,EnemyRing,EnemyRing,EnemyRing", Names(450));
		Assert.Equal(8, rows[454].Count(t => t.gameObject.name == "EnemyHedron(Clone)"));
		// Key 456 is depth 454: twelve corns plus the boss, goal and bottom make 15 roots.
		Assert.Equal(15, rows[456].Count);
		Assert.Equal(12, rows[456].Count(t => t.gameObject.name == "EnemyCorn(Clone)"));
		Assert.Contains(rows[456], t => t.gameObject.name == "EnemyBoss(Clone)");
		Assert.Contains(rows[456], t => t.gameObject.name == "EnemyGoal(Clone)");
		Assert.Contains(rows[456], t => t.gameObject.name == "EnemyBottom(Clone)");
	}

	/// <summary>A copy of the shaft's prefab, placed in the moving shaft at that height.</summary>
	private static GameObject Spawn(string field, float y)
	{
		EnemyMother mother = Play.Get<EnemyMother>("GameShaft");
		GameObject prefab = (GameObject)typeof(EnemyMother).GetField(field).GetValue(mother);
		GameObject enemy = Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.identity);
		EnemyAction.ShaftStarted();
		return enemy;
	}

	/// <summary>
	/// Matches by root, which works because Instantiate without a parent places the copy at top
	/// level.
	/// </summary>
	private static EnemyVital VitalOf(GameObject enemy) => Play.All<EnemyVital>().First(v => v.transform.root == enemy.transform);

	private static string Display()
	{
		Play.Get<PlayerDisplayManager>("PlayerDisplay").GameInfo(0);
		return Play.Lines("wait 0.02");
	}

	[Fact]
	public void DamageMustExceedTheDurabilityAndLaterHitsOnlyReport()
	{
		Play.Fresh();
		Play.Lines("wait 0.1");
		EnemyVital vital = VitalOf(Spawn("itsEnemyMini", -5));
		Play.Lines("wait 0.02");
		// Damage adds up: 3 alone leaves the vital alive, and a further 0.5 destroys it. A later
		// hit on the destroyed vital still reaches the display, which first shows a score of 0;
		// the kill's 10 points arrive within 0.4 seconds.
		vital.HitDamage(3);
		Play.Lines("wait 0.02");
		Assert.True(vital.gameObject);
		vital.HitDamage(0.5f);
		Play.Lines("wait 0.02");
		Assert.False(vital.gameObject);
		vital.HitDamage(1);
		Assert.Contains("得点：0　命中：1", Display());
		Assert.Contains("得点：10　命中：1", Play.Lines("wait 0.4"));
	}

	[Theory]
	[InlineData(0, 0.5f, 0.4f)]
	[InlineData(1, 0.2f, 0.07f)]
	[InlineData(2, 0.09f, 0.01f)]
	[InlineData(3, 0.06f, 0)]
	[InlineData(7, 0.09f, 0.01f)]
	public void TheLevelSetsTheHitZoneOfNewVitals(int level, float radius, float center)
	{
		Play.Fresh();
		// Level 7 gives the same zone as level 2, and in every case the height is twice the
		// radius.
		EnemyVital.SetGameLevel(level);
		CapsuleCollider zone = VitalOf(Spawn("itsEnemyMini", -5)).GetComponent<CapsuleCollider>();
		Assert.Equal(radius, zone.radius);
		Assert.Equal(radius * 2, zone.height);
		Assert.Equal(center, zone.center.y);
	}

	[Fact]
	public void ExplosionsComeOnlyBelowOneAndRemovalAboveOrAtAStopScoresNothing()
	{
		Play.Fresh();
		Play.Lines("wait 0.1");
		// Of the two wounds, only the one at -5, below 1, leaves an explosion. The needle at 4 is
		// gone within 0.1 s, and the score stays 30 when the shaft stops and the sector at -8 is
		// removed.
		Spawn("itsEnemyMini", -5).GetComponent<EnemyAction>().VitalWound();
		Spawn("itsEnemyDome", 2).GetComponent<EnemyAction>().VitalWound();
		GameObject high = Spawn("itsEnemyNeedle", 4);
		GameObject low = Spawn("itsEnemySector", -8);
		Play.Lines("wait 0.1");
		Assert.False(high);
		Assert.Contains("得点：30", Play.Lines("wait 0.3") + Display());
		Assert.Single(Play.All<ExplosionAction>());
		EnemyAction.ShaftStopped();
		Play.Lines("wait 0.02");
		Assert.False(low);
		Assert.Contains("得点：30", Display());
	}

	[Fact]
	public void TheBoxerHeadHoldsAtItsFullStrokeToTheEndOfTheCycle()
	{
		Play.Fresh();
		Play.Lines("wait 0.1");
		GameObject boxer = Spawn("itsEnemyBoxer", -5);
		boxer.GetComponent<EnemyBoxerMotor>().itsHeadStroke = 0.5f;
		Transform head = boxer.transform.Find("EnemyBoxerHead");
		float home = head.localPosition.z;
		Play.Lines("wait 0.2");
		Assert.Equal(home - 0.5f, head.localPosition.z, 3);
	}

	[Theory]
	[InlineData("itsEnemyDisc", 60)]
	[InlineData("itsEnemyLid", 80)]
	[InlineData("itsEnemyWiper", 60)]
	[InlineData("itsEnemyRoter", 80)]
	[InlineData("itsEnemyBoxer", 70)]
	[InlineData("itsEnemyBoss", 480)]
	public void ShotEnemiesBreakUpPartByPartAndScoreEveryPart(string field, int points)
	{
		Play.Fresh();
		Play.Lines("wait 0.1");
		GameObject enemy = Spawn(field, -5);
		Play.Lines("wait 0.1");
		// Blades are gathered before the hits because breaking up detaches them. The enemy
		// survives the first 0.1 s, every blade has a null parent 0.3 s later, and within 2.5 s
		// more every part is scored and removed.
		List<Transform> blades = Play.All<EnemyRoterBladeMotor>().Select(b => b.transform).ToList();
		foreach (EnemyVital vital in Play.All<EnemyVital>()) vital.HitDamage(10);
		Play.Lines("wait 0.1");
		Assert.True(enemy);
		Play.Lines("wait 0.3");
		Assert.All(blades, b => Assert.Null(b.parent));
		Assert.Contains($"得点：{points}　", Play.Lines("wait 2.5") + Display());
		Assert.False(enemy);
		Assert.Empty(Play.All<EnemyAction>());
	}
}
