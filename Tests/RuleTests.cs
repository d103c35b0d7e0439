/*
 * Checks table rules by calling scripts straight after typed play: position colours in solo and
 * duel, popup reuse, and how the half saucer charges, drains and caps its bonus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void SoloColoursBlendThePaletteAcrossTheTable()
	{
		var table = StartTable();
		var palette = table.tablePalette;
		// The corners (-15, -18) and (15, 30) take palette entries 2 and 1, and z 6 is the middle,
		// where all four entries blend evenly.
		Assert.True(table.GetColorForPosition(new Vector3(-15, 0, -18)) == palette[2]);
		Assert.True(table.GetColorForPosition(new Vector3(15, 0, 30)) == palette[1]);
		Assert.True(table.GetColorForPosition(new Vector3(0, 0, 6)) == Color.Lerp(Color.Lerp(palette[2], palette[3], 0.5f), Color.Lerp(palette[0], palette[1], 0.5f), 0.5f));
		Assert.True(Find<Ball>("Ball").targetColor == table.GetColorForPosition(table.ballSpawnPoint));
	}

	[Fact]
	public void DuelColoursGoByHalfAndOwner()
	{
		var table = StartTable("TableDuel");
		var palette = table.tablePalette;
		Assert.True(Find<Bumper>("Bumper2").glowColor == palette[2]);
		Assert.True(Find<Bumper>("Bumper1").glowColor == palette[1]);
		Assert.True(Find<Saucer>("Saucer").glowColor == palette[2]);
		// In the duel, z below 0 takes palette entry 1, and z 0 blends the two halves evenly.
		Assert.True(table.GetColorForPosition(new Vector3(0, 0, -1)) == palette[1]);
		Assert.True(table.GetColorForPosition(new Vector3(0, 0, 0)) == Color.Lerp(palette[1], palette[2], 0.5f));
	}

	[Fact]
	public void PointsPopupsAreReusedOnceTheyFade()
	{
		StartTable();
		int Popups() => Engine.objects.Count(g => g.name == "PointsPopup(Clone)");
		// Five popups exist once the table starts; a sixth is cloned only when six are showing at
		// once, and popups that have faded are reused.
		Assert.Equal(5, Popups());
		for (int i = 0; i < 6; i++) Run("hit Bumper");
		Assert.Equal(6, Popups());
		Assert.DoesNotContain("PointsPopup", Run("wait 2\nshow"));
		for (int i = 0; i < 6; i++) Run("hit Bumper");
		Assert.Equal(6, Popups());
		Assert.Equal(6, Show().Split("text PointsPopup(Clone): 100").Length - 1);
	}

	[Fact]
	public void HalfSaucerBonusStopsAtTen()
	{
		StartTable();
		Run("wait 1.1");
		// Eighteen hits raise the bonus to its cap, so each later hit scores 10,000.
		for (int i = 0; i < 18; i++) Run("hit HalfSaucer");
		int before = Score;
		Run("hit HalfSaucer");
		Assert.Equal(10000, Score - before);
		Run("hit HalfSaucer");
		Assert.Equal(20000, Score - before);
	}

	[Fact]
	public void HalfSaucerDrainsFastSlowWhenFullThenResetsTheBonus()
	{
		StartTable();
		var saucer = Find<HalfSaucer>("HalfSaucer");
		Run("wait 0.5");
		// Uncharged, the gauge empties in about a second; fully charged, it drains about 0.1 every
		// three seconds, about 30 seconds in all, and then the bonus is back to 1,000.
		Assert.InRange(saucer.chargeProgress, 0.4f, 0.6f);
		Run("wait 0.6");
		Assert.Equal(0, saucer.chargeProgress);
		for (int i = 0; i < 10; i++) Run("hit HalfSaucer");
		Run("wait 3");
		Assert.InRange(saucer.chargeProgress, 0.89f, 0.91f);
		Run("wait 27.1");
		Assert.Equal(0, saucer.chargeProgress);
		int before = Score;
		Run("hit HalfSaucer");
		Assert.Equal(1000, Score - before);
	}

	[Fact]
	public void DuelReadsTheBattleSettings()
	{
		// These are set before loading, since the duel reads them when it starts.
		PlayerPrefs.SetFloat("MinimumGlow", 0.25f);
		PlayerPrefs.SetInt("NumberOfBalls", 5);
		PlayerPrefs.SetInt("ScoreLimit", 75000);
		PlayerPrefsX.SetColor("Player1Color", Color.red);
		var table = StartTable("TableDuel");
		Assert.Equal(0.25f, table.fadeMinStep);
		Assert.Equal(75000, table.scoreLimit);
		Assert.True(table.tablePalette[1] == Color.red);
		Assert.Contains("text BallsText2: Balls: 4", Show());
	}
}
