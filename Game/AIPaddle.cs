/*
 * When a Ball-tagged collider enters this trigger and the paddle is AI-driven, a coroutine waits
 * delay seconds, then holds paddle.isPressed for 0.5 s, releases it for 0.1 s, and repeats with no
 * delay while the ball stays in range.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIPaddle : MonoBehaviour
{
	public float delay;
	public Paddle paddle;

	private bool ballInRange;

	public virtual void OnTriggerEnter ( Collider collider  )
	{
		if (!this.paddle.aiPaddle) return;

		if (collider.gameObject.tag == "Ball")
		{
			this.StartCoroutine(this.PressPaddle(this.delay));
			this.ballInRange = true;
		}
	}

	public virtual void OnTriggerExit ( Collider collider  )
	{
		if (!this.paddle.aiPaddle) return;

		if (collider.gameObject.tag == "Ball") 
			this.ballInRange = false;
	}

	public virtual IEnumerator PressPaddle ( float d  ) 
	{
		yield return new WaitForSeconds(d);
		
		this.paddle.isPressed = true;
		yield return new WaitForSeconds(0.5f);
		this.paddle.isPressed = false;
		yield return new WaitForSeconds(0.1f);

		// Each press cycle takes 0.6 s, and another cycle starts only while OnTriggerExit has not
		// cleared ballInRange.
		if (this.ballInRange)
			this.StartCoroutine(this.PressPaddle(0));
	}
}
