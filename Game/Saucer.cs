/*
 * Drives a bumper that glows, pulses and scores when a ball hits it. Start takes its glow colour
 * from TableManager by position, per player when one is set. While the table is started, Update
 * fades the material from the glow colour toward black, never below fadeMinStep, and pulses the
 * texture; FixedUpdate eases the local position toward targetPosition. A ball hit plays particles
 * and sound, pushes the ball away, restarts the glow and awards points.
 */
using UnityEngine;

[System.Serializable]
public class Saucer : MonoBehaviour {
	public Player player;
	public Vector3 targetPosition;
	private bool goingUp;
	private float textureStep =1;
	private float fadeStep =1;
	public float fadeSpeed = 3;
	private bool animate;
	private float animationSpeed;
	public Color glowColor;
	public int springStrength =10000;
	private TableManager tableManager;
	private int baseStrength;
	public int pointValue = 10000;
	private ParticleSystem particles;
	public Saucer linkedSaucer;
	private float fadeMinStep;
	
	public void Start () {
		tableManager = TableManager.instance;
		targetPosition = transform.localPosition;
		if (player)
			glowColor = tableManager.GetColorForPosition(transform.position, player);
		else
			glowColor = tableManager.GetColorForPosition(transform.position);
		particles =transform.Find("Particles").GetComponent<ParticleSystem>();
		particles.startColor = glowColor;
		baseStrength = springStrength;
		animationSpeed = fadeSpeed;
		this.GetComponent<Renderer>().material.color = glowColor;
		fadeMinStep = tableManager.fadeMinStep;
		if (fadeMinStep != 0)
			animate = true;

		// A volume setting of "7" gives 0.7.
		this.GetComponent<AudioSource>().volume = UnityScript.Lang.UnityBuiltins.parseFloat(GameMusic.instance.soundVolume)/10f;
	}

	public void Update () {
		if (!tableManager.isStarted)
			return;
		if(fadeStep > fadeMinStep)
			{
			// With fadeSpeed 3, fadeStep falls from 1 to 0 in three seconds.
			fadeStep-=Time.deltaTime/fadeSpeed;
			if(fadeStep < fadeMinStep)
				fadeStep = fadeMinStep;
			this.GetComponent<Renderer>().material.color = Color.Lerp(Color.black,glowColor,fadeStep);
			}

		if (animate) {
			// textureStep bounces between 0 and 1; scale 0.8 with offset 0.1 keeps the shrunk
			// texture centred.
			if (goingUp) {
				textureStep += Time.deltaTime * animationSpeed;
				if (textureStep >= 1) {
					textureStep = 1;
					goingUp = false;
				}
			} else {
				textureStep -= Time.deltaTime * animationSpeed;
				if (textureStep <= 0) {
					textureStep = 0;
					goingUp = true;
				}
			}
			this.GetComponent<Renderer>().material.mainTextureScale = Vector2.Lerp(new Vector2(0.8f,0.8f),new Vector2(1,1),textureStep);
			this.GetComponent<Renderer>().material.mainTextureOffset = Vector2.Lerp(new Vector2(0.1f,0.1f),new Vector2(0,0),textureStep);
		}
		// Once the fade reaches pure black, pulsing stops until the next hit sets animate again.
		if (this.GetComponent<Renderer>().material.color == Color.black)
			animate = false;
	}
	public void FixedUpdate () {
		if (transform.localPosition!=targetPosition)
			transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, Time.deltaTime);
	}
	
	public void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Ball")
			{
			particles.transform.position = collision.contacts[0].point;
			Vector3 particlesPosition = particles.transform.position;
			particlesPosition.y=0;
			particles.transform.position = particlesPosition;
			particles.transform.LookAt(collision.transform.position);
			particles.Play();
			this.GetComponent<AudioSource>().Play();
			
			animate = true;
			animationSpeed = 3;
			this.GetComponent<Renderer>().material.color = glowColor;

			fadeStep=1;
			// Pushes along the line from the saucer's centre to the ball's, so the push grows with
			// that distance.
			collision.rigidbody.AddForce((collision.transform.position-this.transform.position)*springStrength);
			Ball ball = collision.gameObject.GetComponent<Ball>();
			// Saucers with a player ignore nullBalls; saucers without one score any ball. An
			// ultraBall doubles the value, 10000 to 20000.
			if (!ball.nullBall || !player)
				{
				int value;
				if(!ball.ultraBall)
					value = pointValue;
				else
					value = pointValue*2;
				ball.SetColor(glowColor);
				ball.GetComponent<AudioSource>().Play();
				ball.AddPoints(value,player);
				if (player && player.id == 0)
					tableManager.ShowPointsPopup(collision.transform.position,glowColor, value.ToString("#,##0"),true);
				else
					tableManager.ShowPointsPopup(collision.transform.position,glowColor, value.ToString("#,##0"),false);
				}
			GameMusic.instance.volumeModifier += 0.1f;
			}
	}

	public void ResetSpringStrength () {
		springStrength = baseStrength;
	}
}
