/*
 * Handles a ball hitting a player's bottom edge, and every path then calls ResetBall(3). With one
 * ball on the table, a normal ball costs a life and an ultra ball is saved when the random roll
 * beats 0.75, about one time in four. A freshly launched non-ultra ball is saved.
 */
using UnityEngine;

[System.Serializable]
public class BottomBound : MonoBehaviour
{
	public Player player;

	public virtual void OnCollisionEnter ( Collision collision  ) 
	{
		Ball ball = (Ball)collision.gameObject.GetComponent(typeof(Ball));

		if (!ball.nullBall && !ball.ultraBall && TableManager.instance.ballsOnTable == 1)
			this.LoseBall();
		else if (ball.ultraBall && TableManager.instance.ballsOnTable == 1) 
		{
			if (Random.Range(0f, 1f) > 0.75f)
				Announcer.instance.Announce("Ball Saved", Voice.BallSaved);
			else
				this.LoseBall();
		}
		else if (ball.nullBall)
			Announcer.instance.Announce("Ball Saved", Voice.BallSaved);

		ball.ResetBall(3);
	}

	public virtual void LoseBall () 
	{
		GameMusic.instance.PitchStop();

		player.numberOfBalls--;
		player.UpdateBallsText();

		// Only in single-player: losing a ball with some left announces it, and losing the last
		// one plays the highscore or game-over voice with no text.
		if (TableManager.instance.playersNumber == 1 && player.numberOfBalls > 0)
			Announcer.instance.Announce("Ball Lost", Voice.BallLost);
		else if (TableManager.instance.playersNumber == 1 && player.numberOfBalls == 0) 
		{
			if (player.score > player.highscore)
				Announcer.instance.Announce("", Voice.Highscore);
			else
				Announcer.instance.Announce("", Voice.GameOver);
		}
	}
}
