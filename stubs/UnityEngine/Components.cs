// A plain stand-in for the Unity engine, not the engine: the components that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

		// Every body has mass 1, so an impulse changes the velocity by the force itself.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
				velocity += force;
		}
	}

	// Every collider is a sphere round its transform.
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual float Radius => 0.5f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius => radius;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		Material own;
		// Made on first use, so the copies of an untouched prefab each get their own.
		public Material material => own ??= new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) => integers[name] = value;
		public int GetInteger(string name) => integers.GetValueOrDefault(name);
	}

	// The stand-in for a speaker: Play prints a line naming its object.
	public class AudioSource : Behaviour
	{
		public float clipLength = 1f;
		float end = -1;
		public void Play()
		{
			Console.WriteLine("[audio] " + gameObject.name);
			end = Time.time + clipLength;
		}
		public bool isPlaying => Time.time < end;
	}

	// Moves its object straight towards the destination at speed; the engine does the moving.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool updateRotation = true;
		internal Vector3? target;
		public bool SetDestination(Vector3 destination)
		{
			target = destination;
			return true;
		}
	}

	// An orthographic camera looking along its forward onto a Screen.width x Screen.height screen.
	public class Camera : Behaviour
	{
		const float pixelsPerUnit = 20;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2 + p.x * pixelsPerUnit, Screen.height / 2 + p.y * pixelsPerUnit, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = new Vector3((position.x - Screen.width / 2) / pixelsPerUnit, (position.y - Screen.height / 2) / pixelsPerUnit, 0);
			return new Ray(transform.position + transform.rotation * p, transform.rotation * Vector3.forward);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
