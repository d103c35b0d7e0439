/*
 * Plays solo and duel tables through typed commands and checks scores, paddles, power-ups, balls,
 * pause and the end of the game against fixed point totals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests : GameTest
{
	[Fact]
	public void SkipIntroAndReadyUpStartTheGame()
	{
		// A human player must ready up with a click and a key before the table starts.
		PlayerPrefsX.SetBool("Player1Human", true);
		var table = StartTable();
		Assert.False(table.isStarted);
		Assert.Contains("button LeftReady", Show());
		Run("click LeftReady\npress RightShift\nwait 0.1");
		Assert.True(table.isStarted);
		Assert.Contains("text ScoreText: ", Show());
	}

	[Fact]
	public void CpuPlayerStartsByItselfAfterTheFlyby()
	{
		// The CPU player starts between 9.8 and 10.2 seconds after loading, once the flyby is
		// over.
		Run("level TableSolo\nwait 9.8");
		Assert.False(TableManager.instance.isStarted);
		Run("wait 0.4");
		Assert.True(TableManager.instance.isStarted);
	}

	[Fact]
	public void ShiftKeysPressTheHumanPaddles()
	{
		PlayerPrefsX.SetBool("Player1Human", true);
		StartTable();
		// The held left paddle turns to 45 degrees, and the released right one is back at 0.
		Run("press LeftShift\npress RightShift\nwait 0.1\nrelease RightShift\nwait 0.1");
		Assert.True(Find<Paddle>("LeftPaddle").isPressed);
		Assert.Equal(45, Find<HingeJoint>("LeftPaddle").angle);
		Assert.False(Find<Paddle>("RightPaddle").isPressed);
		Assert.Equal(0, Find<HingeJoint>("RightPaddle").angle);
	}

	[Fact]
	public void BallInTheAiTriggerPressesTheCpuPaddleThenItLetsGo()
	{
		StartTable();
		Run("enter LeftAI\nwait 0.1");
		Assert.True(Find<Paddle>("LeftPaddle").isPressed);
		Run("exit LeftAI\nwait 0.6");
		Assert.False(Find<Paddle>("LeftPaddle").isPressed);
		Assert.False(Find<Paddle>("RightPaddle").isPressed);
	}

	[Fact]
	public void BumperHitScoresShowsAPopupAndColoursTheBall()
	{
		StartTable();
		var shown = Run("hit Bumper\nshow");
		Assert.Contains("text ScoreText: Score: 100", shown);
		Assert.Contains("text PointsPopup(Clone): 100", shown);
		Assert.True(Find<Ball>("Ball").targetColor == Find<Bumper>("Bumper").glowColor);
		Run("hit Ultra1\nhit Ultra2");
		int before = Score;
		Run("hit Bumper");
		Assert.Equal(200, Score - before);
	}

	[Fact]
	public void EachPowerupPairFiresItsPowerup()
	{
		StartTable();
		// The pair's two bumper hits score 100 each, so 15,000 plus 200 gives 15,200.
		Assert.Contains("text Announcer: Excellent | 15,000", Run("hit Extra1\nhit Extra2\nshow"));
		Assert.Equal(15200, Score);
		Run("hit Ultra1\nhit Ultra2");
		Assert.True(Find<Ball>("Ball").ultraBall);
		Run("hit Launch1\nhit Launch2\nwait 3.1");
		// The gate has dropped to y -5 after the launch.
		Assert.Equal(-5, GameObject.Find("Gate").transform.position.y);
		Run("hit Triple1\nhit Triple2\nwait 0.1");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Ball").Length);
	}

	[Fact]
	public void HalfSaucerChargesThenMultipliesBySaucerAndSpinnerScore()
	{
		StartTable();
		Run("wait 1.1");
		// Each of nine hits scores 1,000; the tenth charges the saucer and scores 2,000, the
		// eleventh scores 3,000, and the saucer then adds 10,000.
		for (int i = 0; i < 9; i++) Run("hit HalfSaucer");
		Assert.Equal(9000, Score);
		Assert.Contains("playing FullyCharged", Run("hit HalfSaucer\nshow"));
		Assert.Equal(11000, Score);
		Run("hit HalfSaucer");
		Assert.Equal(14000, Score);
		Run("hit Saucer");
		Assert.Equal(24000, Score);
		// A hinge speed of 200 for one second adds about 200 through the triangle's accumulated
		// spin points.
		Run("spin Triangle 200\nwait 1");
		Assert.InRange(Score, 24150, 24250);
	}

	[Fact]
	public void LaunchPadRideEndsWithTheBallFreeAsAnUltraBall()
	{
		StartTable();
		// The ball rides kinematically for over three seconds and is let go at the rail's end as
		// an ultra ball.
		Run("enter LaunchPad\nwait 3");
		var ball = Find<Ball>("Ball");
		Assert.True(ball.rigidbody.isKinematic);
		Run("wait 3.5");
		Assert.False(ball.rigidbody.isKinematic);
		Assert.True(ball.ultraBall);
		Assert.True(ball.transform.position == new Vector3(0, 0, 28));
	}

	[Fact]
	public void BottomBoundSavesANullBallLosesALiveOneAndDrainsExtraBalls()
	{
		StartTable();
		// A ball not yet touched by a paddle is saved, which is why LoseBall first makes it live.
		Assert.Contains("text Announcer: Ball Saved", Run("hit BottomBound\nshow"));
		Assert.Contains("text BallsText: Balls: 1", Run("wait 3.1\n" + LoseBall + "\nshow"));
		Assert.Contains("text Announcer: Ball Lost", Show());
		// Losing one of three balls leaves two and keeps the ball count unchanged.
		Run("wait 3.1\nhit Triple1\nhit Triple2\nwait 0.1\n" + LoseBall + "\nwait 0.1");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ball").Length);
		Assert.Contains("text BallsText: Balls: 1", Show());
	}

	[Fact]
	public void LastBallEndsTheGameAndKeepsTheHighScore()
	{
		StartTable();
		// The saucer's 10,000 is the only score before three balls are lost; it is sent to both
		// score services and kept as the table's best.
		var played = Run("hit Saucer\n" + LoseBall + "\nwait 3.1\n" + LoseBall + "\nwait 3.1\n" + LoseBall + "\nwait 0.1\nshow");
		Assert.Contains("label New Highscore! | 10,000", played);
		Assert.Contains("Game Jolt: score 10000", played);
		Assert.Contains("Game Center: score 10000 on grp.TableSolo", played);
		Assert.Equal(10000, PlayerPrefs.GetInt("Highscore_TableSolo"));
		Assert.Contains("text ScoreText: Score: 0 | Best: 10,000", Run("click Play Again\nshow"));
		Assert.Contains("text BallsText: Balls: 2", Show());
		// The second game scores 0, which is not a new best.
		Run(LoseBall + "\nwait 3.1\n" + LoseBall + "\nwait 3.1\n" + LoseBall + "\nwait 0.1");
		Assert.Contains("label Game Over | 0", Show());
		Assert.Contains("Level Menu", Run("click Exit\nwait 2.1"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		var table = StartTable();
		// Pausing freezes time, so the popup from the hit is still shown three seconds later.
		Run("hit Bumper\npress Escape\nwait 0.1\nrelease Escape\nwait 3");
		Assert.True(table.isPaused);
		Assert.Equal(0, Time.timeScale);
		var shown = Show();
		Assert.Contains("button Resume", shown);
		Assert.Contains("text PointsPopup(Clone): 100", shown);
		Run("click Resume");
		Assert.False(table.isPaused);
		Run("press P\nwait 0.1\nrelease P");
		Assert.True(table.isPaused);
		Run("click Restart");
		Assert.False(table.isPaused);
		Assert.Equal(0, Score);
		// Spin 1 at the default sound setting of 5 gives 5 / 70, about 0.071.
		Assert.Contains("playing Triangle volume 0.071", Run("spin Triangle 200\nwait 0.1\nshow"));
		Assert.Contains("Level Menu", Run("click GoToMenu\nwait 2.1"));
	}

	[Fact]
	public void DuelPointsGoToTheOpponentUntilTheScoreLimit()
	{
		PlayerPrefs.SetInt("ScoreLimit", 20000);
		var table = StartTable("TableDuel");
		// In the duel, the first player's hit on Bumper1 scores 100 for the other player; two
		// saucer hits then reach the 20,000 limit and end the game with the first player losing.
		Run("hit LeftPaddle\nhit Bumper1");
		Assert.Equal(new[] { 0, 100 }, table.players.Select(p => p.score));
		Assert.False(table.isGameOver);
		Run("hit Saucer\nhit Saucer\nwait 0.1");
		Assert.True(table.isGameOver);
		Assert.Contains("label You lost!", Show());
	}
}
