/*
 * Drives a hinge-jointed paddle with a spring. Update swings the spring target between the rest
 * and pressed angles and plays a sound once per press. A ball hitting the paddle resets state on
 * the ball and on TableManager.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Paddle : MonoBehaviour
{
	public Player player;
	public bool aiPaddle;
	public bool isPressed;
	public bool fullPress;
	public float restPosition;
	public float pressedPosition;
	public float paddleStrength;
	public float paddleDamper;
	public JointSpring spring;
	public Color targetColor;
	private bool shouldPlaySound;

	public Paddle()
	{
		pressedPosition = 45f;
		paddleStrength = 10f;
		paddleDamper = 1f;
		spring = default(JointSpring);
		targetColor = Color.white;
		shouldPlaySound = true;
	}

	public virtual void Start()
	{
		targetColor = this.renderer.material.color = TableManager.instance.GetColorForPosition(this.transform.position, player);
		// The joint limits confine the swing to between restPosition and pressedPosition.
		this.hingeJoint.useSpring = true;
		spring.spring = paddleStrength;
		spring.damper = paddleDamper;
		this.hingeJoint.useLimits = true;
		JointLimits jointLimits = this.hingeJoint.limits;
		jointLimits.min = restPosition;
		jointLimits.max = pressedPosition;
		this.hingeJoint.limits = jointLimits;
		this.audio.volume = UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 10f;
	}

	public virtual void Update()
	{
		// JointSpring is a struct, so edits to the field take effect only when copied to the joint
		// here; a target set below reaches the joint on the next frame.
		this.hingeJoint.spring = spring;
		if (isPressed || fullPress)
		{
			if (shouldPlaySound)
			{
				this.audio.Play();
				shouldPlaySound = false;
			}
			spring.targetPosition = pressedPosition;
		}
		else
		{
			shouldPlaySound = true;
			spring.targetPosition = restPosition;
		}
		// A full press ends once the angle comes within 2 degrees of the pressed angle, e.g. 43.5
		// plus 2 exceeds 45.
		if (fullPress && Mathf.Abs(this.hingeJoint.angle) + 2f > Mathf.Abs(pressedPosition))
		{
			fullPress = false;
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Only objects tagged Ball change ball and table state.
		if (collision.gameObject.tag == "Ball")
		{
			((Ball) collision.gameObject.GetComponent(typeof(Ball))).nullBall = false;
			TableManager.instance.strengthModifier = 1f;
		}
	}
}
