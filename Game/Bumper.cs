/*
 * Handles the ball's hits on bumpers and target lights. Each hit kicks the ball, awards points,
 * tints the ball and raises the music volume. Trigger-type bumpers light up, and once all
 * linkedBumpers are lit they fire a powerup, clear the group and block re-lighting for two
 * seconds. Unlit bumpers fade toward black in Update, down to the table's fadeMinStep.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bumper : MonoBehaviour
{
	public Player player;

	private int baseStrength; 
	private ParticleSystem particles;

	public float fadeSpeed;
	public Color glowColor;
	public int springStrength;
	public int pointValue;
	public bool trigger;
	public bool persistentTrigger;
	public bool isOn;
	public Bumper[] linkedBumpers;
	public Powerup powerUp;
	public Transform gate;

	/// <summary>
	/// fadeStep is the lerp factor from black (0) to glowColor (1), and hits reset it to 1.
	/// </summary>
	public float fadeStep;
	private float fadeMinStep;

	private TableManager tableManager;

	public bool blockTrigger;
	
	public Bumper () 
	{
		this.fadeSpeed = 3f;
		this.springStrength = 10000;
		this.pointValue = 100;

		this.fadeStep = 1f;
	}

	public virtual void Start () 
	{
		this.tableManager = TableManager.instance;

		// Player-owned bumpers get a colour for that player, and the others a colour for their
		// position alone.
		if (this.player)
			this.glowColor = this.tableManager.GetColorForPosition(this.transform.position, this.player);
		else
			this.glowColor = this.tableManager.GetColorForPosition(this.transform.position);

		this.particles = (ParticleSystem)this.transform.Find("Particles").GetComponent(typeof(ParticleSystem));
		this.particles.startColor = this.glowColor;

		this.renderer.material.color = this.glowColor;

		this.fadeMinStep = this.tableManager.fadeMinStep;

		this.audio.volume = UnityScript.Lang.UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 10f;
	}

	public virtual void Update () 
	{
		if (!this.tableManager.isStarted)
			return;
		
		if (this.fadeStep > this.fadeMinStep && !this.isOn) 
		{
			// With fadeSpeed 3 the glow drops by a third per second, so with a fadeMinStep of 0.2
			// the floor is reached after 2.4 seconds.
			this.fadeStep -= Time.deltaTime / this.fadeSpeed;

			if (this.fadeStep < this.fadeMinStep)
				this.fadeStep = this.fadeMinStep;

			this.renderer.material.color = Color.Lerp(Color.black, this.glowColor, this.fadeStep);
		}
	}

	public virtual void OnTriggerEnter ( Collider collider  ) 
	{
		if (collider.tag != "Ball")
			return;

		this.audio.Play();

		Ball ball = (Ball)collider.GetComponent(typeof(Ball));

		if (this.trigger) 
		{
			// A persistent trigger can only be switched on by a hit, while a non-persistent one
			// toggles on and off with each hit.
			if (!this.persistentTrigger || !this.isOn)
				this.ToggleTrigger(!this.isOn, true);

			bool allBumpersIsOn = true;

			// The group test checks only linkedBumpers, not this bumper, and an empty array counts
			// as all on.
			for (int i = 0; i < this.linkedBumpers.Length; i++) 
			{
				if (!this.linkedBumpers[i].isOn) 
				{
					allBumpersIsOn = false;
					break;
				}
			}

			if (allBumpersIsOn) 
			{
				this.isOn = false;
				this.fadeStep = 1f;

				for (int i = 0; i < this.linkedBumpers.Length; i++)
					this.linkedBumpers[i].blockTrigger = true;

				this.blockTrigger = true;

				// ResetBlock clears blockTrigger on the group after 2 seconds, so hits in that
				// window cannot relight these bumpers.
				this.Invoke("ResetBlock", 2f);

				if (this.powerUp == Powerup.TripleBall) 
				{
					if (this.tableManager.ballsOnTable < 3) 
						Announcer.instance.Announce("Triple Ball", Voice.TripleBall);

					// The hitting ball is cloned until three balls are on the table, so with one
					// ball two clones are made, each non-kinematic and counted.
					while (this.tableManager.ballsOnTable < 3) 
					{
						Ball clone = (Ball)UnityEngine.Object.Instantiate(ball, ball.transform.position, ball.transform.rotation);
						clone.rigidbody.isKinematic = false;
						this.tableManager.ballsOnTable++;
					}
				}
				else if (this.powerUp == Powerup.UltraBall)
					ball.SetUltraBall(20f);
				else if (this.powerUp == Powerup.LaunchBall && this.gate) 
				{
					Announcer.instance.Announce("Launch Pad Ready", Voice.LaunchPadReady);
					Vector3 gatePosition = this.gate.position;
					// Moves the gate to y = -5 over 3 seconds with sine easing.
					gatePosition.y = -5f;
					iTween.MoveTo(this.gate.gameObject, new Hashtable{{"position", gatePosition}, {"easeType", "easeInOutSine"}, {"time", 3f}});
				}
				else if (this.powerUp == Powerup.ExtraPoints) 
				{
					int bonusPoints = 15000;

					ball.AddPoints(bonusPoints, this.player);
					Announcer.instance.Announce("Excellent\n" + bonusPoints.ToString("#,##0"), Voice.Excellent);
				}


				// Linked bumpers are switched off by writing their fields directly, because their
				// blockTrigger is already set and ToggleTrigger would return early.
				for (int i = 0; i < this.linkedBumpers.Length; i++) 
				{
					this.linkedBumpers[i].isOn = false;
					this.linkedBumpers[i].fadeStep = 1f;
				}
			}
		}
		else
		{
			// Non-trigger bumpers flash to full glow and restart the fade.
			this.renderer.material.color = this.glowColor;
			this.fadeStep = 1f;
		}

		// The kick has springStrength, 10000 by default, along the bumper's negative local x axis.
		collider.rigidbody.AddForce((-this.transform.right * this.springStrength));

		// Player-owned bumpers give nothing for a freshly launched ball. Ultra balls score double,
		// so 100 becomes 200.
		if (!this.player || !ball.nullBall)
		{
			int points = !ball.ultraBall ? this.pointValue : this.pointValue * 2;

			ball.SetColor(this.glowColor);
			ball.audio.Play();
			
			ball.AddPoints(points, this.player);

			// The popup's last argument is true only for player 0's bumpers.
			if (this.player && this.player.id == 0)
				this.tableManager.ShowPointsPopup(collider.transform.position, this.glowColor, points.ToString("#,##0"), true);
			else
				this.tableManager.ShowPointsPopup(collider.transform.position, this.glowColor, points.ToString("#,##0"), false);
		}

		GameMusic.instance.volumeModifier = GameMusic.instance.volumeModifier + 0.1f;
	}

	/// <summary>
	/// Does the same as OnTriggerEnter, but first places the particles at the first contact point,
	/// flattened to y = 0 and aimed at the ball.
	/// </summary>
	public virtual void OnCollisionEnter ( Collision collision  ) 
	{
		if (collision.gameObject.tag != "Ball")
			return;

		this.particles.transform.position = collision.contacts[0].point;

		Vector3 position = this.particles.transform.position;
		position.y = 0f;
		this.particles.transform.position = position;

		this.particles.transform.LookAt(collision.transform.position);
		
		this.particles.Play();
		this.audio.Play();

		Ball ball = (Ball)collision.gameObject.GetComponent(typeof(Ball));

		if (this.trigger) 
		{
			if (!this.persistentTrigger || !this.isOn)
				this.ToggleTrigger(!this.isOn, true);

			bool allBumpersIsOn = true;

			for (int i = 0; i < this.linkedBumpers.Length; i++) 
			{
				if (!this.linkedBumpers[i].isOn) 
				{
					allBumpersIsOn = false;
					break;
				}
			}

			if (allBumpersIsOn) 
			{
				this.isOn = false;
				this.fadeStep = 1f;

				for (int i = 0; i < this.linkedBumpers.Length; i++)
					this.linkedBumpers[i].blockTrigger = true;
				
				this.blockTrigger = true;

				this.Invoke("ResetBlock", 2f);

				if (this.powerUp == Powerup.TripleBall) 
				{
					if (this.tableManager.ballsOnTable < 3) 
						Announcer.instance.Announce("Triple Ball", Voice.TripleBall);

					while (this.tableManager.ballsOnTable < 3) 
					{
						Ball clone = (Ball)UnityEngine.Object.Instantiate(ball, ball.transform.position, ball.transform.rotation);
						clone.rigidbody.isKinematic = false;
						this.tableManager.ballsOnTable++;
					}
				}
				else if (this.powerUp == Powerup.UltraBall)
					ball.SetUltraBall(20.0f);
				else if (this.powerUp == Powerup.LaunchBall && this.gate) 
				{
					Announcer.instance.Announce("Launch Pad Ready", Voice.LaunchPadReady);
					Vector3 gatePosition = this.gate.position;
					gatePosition.y = -5f;
					iTween.MoveTo(this.gate.gameObject, new Hashtable{{"position", gatePosition}, {"easeType", "easeInOutSine"}, {"time", 3.0f}});
				}
				else if (this.powerUp == Powerup.ExtraPoints) 
				{
					int bonusPoints = 15000;

					ball.AddPoints(bonusPoints, this.player);
					Announcer.instance.Announce("Excellent\n" + bonusPoints.ToString("#,##0"), Voice.Excellent);
				}


				for (int i = 0; i < this.linkedBumpers.Length; i++) 
				{
					this.linkedBumpers[i].isOn = false;
					this.linkedBumpers[i].fadeStep = 1f;
				}
			}
		}
		else
		{
			this.renderer.material.color = this.glowColor;
			this.fadeStep = 1f;
		}

		collision.rigidbody.AddForce( (-this.transform.right * this.springStrength));

		if (!this.player || !ball.nullBall)
		{
			int points = !ball.ultraBall ? this.pointValue : this.pointValue * 2;

			ball.SetColor(this.glowColor);
			ball.audio.Play();
			
			ball.AddPoints(points, this.player);

			if (this.player && this.player.id == 0) 
				this.tableManager.ShowPointsPopup(collision.transform.position, this.glowColor, points.ToString("#,##0"), true);
			else
				this.tableManager.ShowPointsPopup(collision.transform.position, this.glowColor, points.ToString("#,##0"), false);
		}

		GameMusic.instance.volumeModifier = GameMusic.instance.volumeModifier + 0.1f;
	}

	public virtual void ToggleTrigger ( bool on  ) 
	{
		this.ToggleTrigger(on, false);
	}

	public virtual void ToggleTrigger ( bool on , bool immediate  ) 
	{
		// The call is ignored while the bumper is blocked, already in the requested state, or not
		// a trigger.
		if (this.blockTrigger || this.isOn == on || !this.trigger)
			return;
		
		this.isOn = on;

		// Turning off either blacks out at once or restarts the fade from full glow, which Update
		// then dims.
		if (this.isOn == true)
			this.renderer.material.color = this.glowColor;
		else if (immediate)
			this.renderer.material.color = Color.black;
		else
			this.fadeStep = 1f;
	}

	/// <summary>
	/// Invoked two seconds after a group completes, so the group can light again.
	/// </summary>
	public virtual void ResetBlock () 
	{
		for (int i = 0; i < this.linkedBumpers.Length; i++)
			this.linkedBumpers[i].blockTrigger = false;
		
		this.blockTrigger = false;
	}
}
