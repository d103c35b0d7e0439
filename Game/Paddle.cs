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
		JointSpring jointSpring;
		jointSpring = default(JointSpring);
		spring = jointSpring;
		targetColor = Color.white;
		shouldPlaySound = true;
	}

	public virtual void Start()
	{
		Color color2 = ((Renderer) this.renderer).material.color = TableManager.instance.GetColorForPosition(((Transform) this.transform).position, player);
		targetColor = color2;
		((HingeJoint) this.hingeJoint).useSpring = true;
		spring.spring = paddleStrength;
		spring.damper = paddleDamper;
		((HingeJoint) this.hingeJoint).useLimits = true;
		float num2 = restPosition;
		JointLimits jointLimits = ((HingeJoint) this.hingeJoint).limits;
		jointLimits.min = num2;
		((HingeJoint) this.hingeJoint).limits = jointLimits;
		float num6 = pressedPosition;
		JointLimits jointLimits4 = ((HingeJoint) this.hingeJoint).limits;
		jointLimits4.max = num6;
		((HingeJoint) this.hingeJoint).limits = jointLimits4;
		((AudioSource) this.audio).volume = UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 10f;
	}

	public virtual void Update()
	{
		((HingeJoint) this.hingeJoint).spring = spring;
		if (isPressed || fullPress)
		{
			if (shouldPlaySound)
			{
				((AudioSource) this.audio).Play();
				shouldPlaySound = false;
			}
			spring.targetPosition = pressedPosition;
		}
		else
		{
			shouldPlaySound = true;
			spring.targetPosition = restPosition;
		}
		if (fullPress && !(Mathf.Abs(((HingeJoint) this.hingeJoint).angle) + 2f <= Mathf.Abs(pressedPosition)))
		{
			fullPress = false;
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Ball")
		{
			((Ball) collision.gameObject.GetComponent(typeof(Ball))).nullBall = false;
			TableManager.instance.strengthModifier = 1f;
		}
	}
}
