// Stand-in for the Unity engine's parts (UnityEngine): renderers, text, lights, sound, rigidbodies,
// hinges, colliders, the camera and GUI textures, with the members that the scripts use. Nothing is
// drawn or heard, and there is no physics beyond the hinge step: contacts come from the start.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void Cloned() => material = material.Copy();
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;

		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Light : Component
	{
		public Color color = Color.white;
		public float range = 10;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;

		public void Play() { }
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Component
	{
		public float volume = 1, pitch = 1;
		public AudioClip clip;
		internal AudioClip playing;
		double end;

		public bool isPlaying => playing && Engine.realTime < end;

		public void Play() => PlayOneShot(clip);

		public void PlayOneShot(AudioClip sound)
		{
			if (!sound) return;
			playing = sound;
			end = Engine.realTime + sound.length;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float mass = 1;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity = velocity + force * (Time.deltaTime / mass);
		}
	}

	public struct JointSpring { public float spring, damper, targetPosition; }

	public struct JointLimits { public float min, max; }

	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }

	public class HingeJoint : Component
	{
		public bool useSpring, useLimits, useMotor;
		public JointSpring spring;
		public JointLimits limits;
		public JointMotor motor;
		public float angle, velocity;

		// Each physics step the spring takes the hinge to its target within the limits, and a motor
		// with force sets the turning speed.
		internal void Step()
		{
			if (useSpring) angle = useLimits ? Mathf.Clamp(spring.targetPosition, limits.min, limits.max) : spring.targetPosition;
			if (useMotor && motor.force > 0) velocity = motor.targetVelocity;
		}
	}

	public class Collider : Component { }

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly ContactPoint[] contacts;

		public Collision(GameObject other)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = other.transform.position } };
		}

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// A screen point at depth z, seen through a 90 degree view.
		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x / Screen.width - 0.5f) * p.z, (p.y / Screen.height - 0.5f) * p.z, p.z);
	}

	public class GUITexture : Component
	{
		public Color color = Color.white;
	}

	public class GUISkin : Object { }

	public class Texture2D : Object { }
}
