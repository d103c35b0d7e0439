/*
 * Runs a pinball's per-frame look and physics and its reset after a drain. Update eases the trail
 * and halo colours toward targets set by SetColor, counts down the ultra-ball timer and slowly
 * lowers mass. FixedUpdate pushes the ball with a constant gravity force. ResetBall either removes
 * an extra ball, ends the game, or respawns the ball at the table's spawn point and relaunches it
 * after a wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ball : MonoBehaviour
{
	public float gravityStrength;
	public Vector3 gravityVector;
	public Color targetColor;
	public Color targetColorHalo;
	
	public bool nullBall;
	public bool ultraBall;
	public float ultraBallTimer;

	private TrailRenderer trailRenderer;
	private Light haloLight;

	private int playersNumber;

	private TableManager tableManager;

	public bool lockColorChange;
		
	public Ball () 
	{
		this.gravityStrength = 10f;
		this.gravityVector = new Vector3(0f, 0f, -1f);
		this.targetColor = Color.black;
		this.targetColorHalo = Color.black;
	}

	public virtual void Start () 
	{
		this.tableManager = TableManager.instance;
		this.playersNumber = this.tableManager.playersNumber;
		
		this.SetColor(this.tableManager.GetColorForPosition(this.transform.position));

		this.haloLight = (Light)this.transform.Find("Halo").GetComponent(typeof(Light));
		this.trailRenderer = (TrailRenderer)this.GetComponent(typeof(TrailRenderer));

		// Only the single ball on the table is moved to the spawn point, and outside demo mode it
		// stays kinematic until it is launched.
		if (this.tableManager.ballsOnTable == 1)
		{
			this.rigidbody.isKinematic = !this.tableManager.isDemo;
			this.transform.position = this.tableManager.ballSpawnPoint;
		}

		this.audio.volume = UnityScript.Lang.UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 10f;
	}

	public virtual void Update () 
	{
		// Lerping by deltaTime closes a fraction of the remaining gap each frame, so colours ease
		// toward their targets instead of snapping.
		Color trailColor = Color.Lerp(this.trailRenderer.material.color, this.targetColor, Time.deltaTime);
		Color haloColor = Color.Lerp(this.haloLight.color, this.targetColorHalo, Time.deltaTime);

		this.trailRenderer.material.color = trailColor;

		if (this.ultraBallTimer > 0) 
		{
			if (!this.lockColorChange)
				this.renderer.material.color = trailColor; 

			this.ultraBallTimer -= Time.deltaTime;
		}
		else if (this.ultraBall && this.ultraBallTimer <= 0)
			this.SetUltraBall(0f);


		this.haloLight.color = haloColor;
		this.haloLight.range = this.transform.localScale.x * 1.5f;
		this.light.color = haloColor;

		// Mass decays by 1/203 per second down to a floor of 0.5, so starting from 1 it reaches
		// the floor after about 101 seconds.
		if (this.rigidbody.mass > 0.5f) 
			this.rigidbody.mass -= Time.deltaTime / 203f;
		else 
			this.rigidbody.mass = 0.5f;

		// Leaving the square of ±50 on x or z counts as leaving the table and starts a reset with
		// a 3-second wait.
		if (this.transform.position.z <= -50 || this.transform.position.z >= 50 || this.transform.position.x >= 50 || this.transform.position.x <= -50)
			this.ResetBall(3);
	}

	public virtual void FixedUpdate () 
	{
		// With two players, gravity points away from z = 0 toward the half the ball is on. At
		// exactly z = 0 the previous vector is kept.
		if (this.playersNumber == 2) {
			if (this.transform.position.z > 0) 
				this.gravityVector = Vector3.forward;
			else if (this.transform.position.z < 0)
				this.gravityVector = -Vector3.forward;
		}
		
		this.rigidbody.AddForce(this.gravityVector * this.gravityStrength);
	}

	public virtual void ResetBall ( int waitForSeconds  ) 
	{
		this.StartCoroutine(this.ResetBall(waitForSeconds, false));
	}
	
	public virtual IEnumerator ResetBall ( int waitForSeconds , bool forceGameOver  ) 
	{
		// Extra balls are destroyed and the count is lowered, so only the last ball takes the
		// respawn path.
		if (this.tableManager.ballsOnTable > 1)
		{
			this.tableManager.ballsOnTable--;

			UnityEngine.Object.Destroy(this.gameObject);
			yield break;
		}
	  
		GameObject[] bumpers = GameObject.FindGameObjectsWithTag("Bumper");
		Bumper b = null;

		for (int i = 0; i < bumpers.Length; i++)
		{
			b = (Bumper)bumpers[i].GetComponent(typeof(Bumper));
			b.ToggleTrigger(false);
		}
		
		bool allPlayersOutOfBalls = false;
		
		if (!forceGameOver) 
		{
			// The flag is set as soon as any one player has zero balls left.
			for (int i = 0; i < this.tableManager.players.Length; i++) 
			{
				if (this.tableManager.players[i].numberOfBalls == 0)
					allPlayersOutOfBalls = true;
			}
		}
		else
			allPlayersOutOfBalls = true;
		
		this.trailRenderer.enabled = false;

		if (!this.rigidbody.isKinematic)
			this.rigidbody.velocity = Vector3.zero;

		this.rigidbody.isKinematic = true;
		this.rigidbody.mass = 1f;

		if (allPlayersOutOfBalls) 
		{
			this.SetUltraBall(0); 
			this.tableManager.GameOver();
			
			yield break;
		}

		Vector3 spawnPosition = this.tableManager.ballSpawnPoint;

		this.transform.position = spawnPosition;
		this.rigidbody.position = spawnPosition;

		yield return new WaitForSeconds(waitForSeconds);

		this.tableManager.isPaused = false;
		this.trailRenderer.enabled = true;

		this.rigidbody.isKinematic = false;
		// The launch kick uses a random x in [-1, 1] and z in [-5, 5], scaled by gravityStrength,
		// for example up to 50 along z at the default strength of 10.
		this.rigidbody.AddForce(new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-5f, 5f)) * this.gravityStrength);

		this.tableManager.strengthModifier = 1f;
		// nullBall marks a freshly launched ball. BottomBound saves such a ball, and player-owned
		// bumpers award nothing for it.
		this.nullBall = true;

		GameMusic.instance.volumeModifier = 1f;
		GameMusic.instance.PitchStart();
	}

	public virtual void SetUltraBall ( float timer  ) 
	{
		this.SetUltraBall(timer, 0);
	}
	
	public virtual void SetUltraBall ( float timer , float colorFadeTime  ) 
	{
		// The announcement plays only when the ball switches from off to ultra, not when an active
		// timer is extended.
		if (!(this.ultraBallTimer > 0) && timer > 0)
			Announcer.instance.Announce("Ultra Ball", Voice.UltraBall);

		this.ultraBallTimer = timer;

		if (this.ultraBallTimer > 0) 
		{
			if (colorFadeTime > 0)
				iTween.ColorTo(this.gameObject, this.targetColor, colorFadeTime);
			else
				this.renderer.material.color = this.targetColor;

			this.ultraBall = true;
		}
		else
		{
			if (colorFadeTime > 0)
				iTween.ColorTo(this.gameObject, Color.black, colorFadeTime);
			else
				this.renderer.material.color = Color.black;

			this.ultraBall = false;
		}
	}

	public virtual void SetColor ( Color color  ) 
	{
		HSBColor hSBColor = HSBColor.FromColor(color);
		hSBColor.s = 1f;

		this.targetColor = color;
		this.targetColorHalo = HSBColor.ToColor(hSBColor);
		
		// In single-player the table's targetColor follows the ball, and Announcer uses that
		// colour for its text.
		if (this.playersNumber == 1)
			this.tableManager.targetColor = color;
	}

	public virtual void AddPoints ( int value , Player player  ) 
	{
		this.tableManager.AddPoints(value, player);
	}
}
