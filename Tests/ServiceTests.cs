/*
 * Checks music, demo, ad and leaderboard behaviour from the outside, through typed play and direct
 * calls whose printed lines stand for the services.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void MusicFollowsThePlay()
	{
		const string Playing = @"playing Song\d volume 0\.5 pitch 1\n";
		Assert.Matches(Playing, Run("wait 3.5\nclick PlayClassic\nwait 5.5\nshow"));
		Run("press LeftShift\npress RightShift\nwait 0.2\nrelease LeftShift\nrelease RightShift");
		var music = GameMusic.instance;
		Run("hit Bumper");
		// One bumper hit adds 0.1 to the volume modifier.
		Assert.Equal(1.1f, music.volumeModifier, 3);
		music.fadeOutMusic = true;
		Run("wait 9");
		// Fading out brings the modifier down to 0.25 within nine seconds.
		Assert.Equal(0.25f, music.volumeModifier);
		Run(LoseBall + "\nwait 1.5");
		// Losing a ball drops the music's pitch to 0 for a while, and it is back to 1 three
		// seconds later.
		Assert.Equal(0, music.audio.pitch);
		Run("wait 3");
		Assert.Equal(1, music.audio.pitch);
		// Escape pauses, Exit returns to the menu, and F switches to full screen.
		Run("press Escape\nwait 0.1\nrelease Escape\nclick Exit\nwait 5.5\npress F\nwait 0.1\nrelease F");
		var shown = Show();
		Assert.Matches(Playing, shown);
		Assert.Contains("full screen", shown);
		Assert.Contains("label FPS: 60", shown);
	}

	[Fact]
	public void DemoTableBehindTheMenuPlaysItselfQuietly()
	{
		Run("wait 3.1");
		var table = TableManager.instance;
		var camera = table.transform.position;
		var shown = Run("hit Bumper\nhit BottomBound\nwait 1\nshow");
		Assert.True(table.isDemo && table.isStarted && table.players[0].isAI);
		Assert.True(table.transform.position != camera);
		Assert.DoesNotContain("PointsPopup", shown);
		Assert.DoesNotContain("Announcer", shown);
	}

	[Fact]
	public void AdsGoAtStartAndTheirCallsReachTheAdsService()
	{
		Run("wait 3.1");
		Assert.Null(GameObject.Find("AdMobBanner"));
		StartTable();
		Assert.Null(GameObject.Find("AdMobManager"));
		Assert.Null(GameObject.Find("AdMobInterstitial"));
		// The scene's ad objects are gone, so a fresh manager is made to call.
		var ads = new GameObject("Ads").AddComponent<AdMobManager>();
		ads.ShowBanner();
		ads.HideBanner();
		ads.LoadInterstitial();
		ads.ShowInterstitial();
		Assert.Contains("Ads: banner shown", Printed);
		Assert.Contains("Ads: banner hidden", Printed);
		Assert.Contains("Ads: interstitial shown", Printed);
		// The key is written and holds 0.
		Assert.Equal(0, PlayerPrefs.GetInt("gamesWithoutAds"));
		Assert.True(PlayerPrefs.HasKey("gamesWithoutAds"));
	}

	[Fact]
	public void LeaderboardsSignInAndShowTheBoard()
	{
		StartTable();
		GameCenter.instance.showLeaderboards();
		Assert.Contains("Game Center: signed in", Printed);
		Assert.Contains("Game Center leaderboards:", Printed);
	}
}
