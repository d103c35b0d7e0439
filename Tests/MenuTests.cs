/*
 * Drives the title and menu through typed commands and checks the shown texts, the kept player
 * settings and which table each play option loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// Waits out the title, then opens each named option's group in turn.
	void Menu(params string[] groups)
	{
		// Waiting 3.1 seconds passes the title's three-second handover, and 1.1 seconds after each
		// click lets the group slide in.
		Run("wait 3.1");
		foreach (var group in groups) Run("click " + group + "\nwait 1.1");
	}

	[Fact]
	public void TitleHandsOverToTheMenuAfterThreeSeconds()
	{
		// At 2.9 seconds the title is still loaded, and 0.2 seconds more crosses three seconds.
		Run("wait 2.9");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Contains("Level Menu", Run("wait 0.2"));
	}

	[Fact]
	public void ChildGroupSlidesInAndBackBringsTheParentBack()
	{
		Menu("Options");
		var shown = Show();
		Assert.Contains("text MusicVolume: Music: 5", shown);
		Assert.DoesNotContain("text PlayClassic", shown);
		shown = Run("click Back\nwait 1.1\nshow");
		Assert.Contains("text PlayClassic: PlayClassic", shown);
		Assert.DoesNotContain("text MusicVolume", shown);
	}

	[Fact]
	public void VolumesCountUpWrapAfterTenAndAreKept()
	{
		Menu("Options");
		// Six music clicks from 5 go 6, 7, 8, 9, 10 and wrap to 0, one sound click gives 6, and
		// each of the seven clicks prints one haptic effect.
		var picks = Run("click MusicVolume\nclick MusicVolume\nclick MusicVolume\nclick MusicVolume\nclick MusicVolume\nclick MusicVolume\nclick SoundVolume\nshow");
		Assert.Contains("text MusicVolume: Music: 0", picks);
		Assert.Contains("text SoundVolume: Sound: 6", picks);
		Assert.Equal(7, picks.Split("Haptic effect 0").Length - 1);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(6, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void BattleSettingsCycleAndAreKept()
	{
		Menu("Battle");
		Run("click Player1Color\nclick Player1Color\nclick Player1Color");
		Assert.Equal(7, PlayerPrefs.GetInt("Player1ColorIndex"));
		Run("click ScoreLimit");
		// Eight clicks bring the ball count round to 1.
		for (int i = 0; i < 8; i++) Run("click NumberOfBalls");
		// Two glow clicks give 25%, and a third wraps it to 0.
		Run("click RandomizeTable\nclick MinimumGlow\nclick MinimumGlow");
		var shown = Show();
		Assert.Contains("text ScoreLimit: Score Limit: 75,000", shown);
		Assert.Contains("text NumberOfBalls: 1 Ball", shown);
		Assert.Contains("text RandomizeTable: Dynamic Table: YES", shown);
		Assert.Contains("text MinimumGlow: Minimum Glow: 25%", shown);
		Assert.Equal(75000, PlayerPrefs.GetInt("ScoreLimit"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfBalls"));
		Assert.True(PlayerPrefsX.GetBool("RandomizeTable"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("MinimumGlow"));
		Run("click MinimumGlow");
		Assert.Equal(0f, PlayerPrefs.GetFloat("MinimumGlow"));
	}

	[Fact]
	public void LinkOptionsOpenTheirUrl()
	{
		Menu("Credits");
		Assert.Contains("Open URL https://example.com/", Run("click Website"));
		Assert.Contains("Open URL https://www.facebook.com/sharer/", Run("click ShareOnFacebook"));
	}

	[Theory]
	[InlineData("PlayClassic", false)]
	[InlineData("DemoClassic", true)]
	public void ClassicOptionsLoadTheSoloTable(string option, bool cpu)
	{
		// No group is opened, because the play options sit in the main group.
		Menu();
		Run("click " + option + "\nwait 2.1");
		Assert.Equal("TableSolo", Application.loadedLevelName);
		Assert.Equal(cpu, TableManager.instance.players[0].isAI);
	}

	[Fact]
	public void PlayBattleLoadsTheDuelInTheChosenColours()
	{
		Menu("Battle");
		Run("click Player1Color\nclick Player2Color\nclick PlayBattle\nwait 2.1");
		Assert.Equal("TableDuel", Application.loadedLevelName);
		var colors = MenuManager.instance.playerColors;
		// One click each sets player 1 to colour 4 and player 2 to colour 7, which become palette
		// entries 1 and 2.
		Assert.True(TableManager.instance.tablePalette[1] == colors[4]);
		Assert.True(TableManager.instance.tablePalette[2] == colors[7]);
		Assert.False(TableManager.instance.players[0].isAI);
		Assert.True(TableManager.instance.players[1].isAI);
		// With no limit chosen, the duel plays to 50,000.
		Assert.Equal(50000, TableManager.instance.scoreLimit);
	}
}
