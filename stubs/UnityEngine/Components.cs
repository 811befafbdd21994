// Stand-in for the engine's built-in components that the game's scripts reach: renderer and
// material, box collider, rigidbody, animation with named states, and particle system.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Whether the two boxes overlap in x and y; boxes here are neither turned nor scaled.</summary>
		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return Mathf.Abs(a.x - b.x) * 2f < size.x + other.size.x && Mathf.Abs(a.y - b.y) * 2f < size.y + other.size.y;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length = 1f;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip last played, as the screen shows it.</summary>
		public string playing;

		public AnimationState this[string clip]
		{
			get
			{
				if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
				return states[clip];
			}
		}

		public bool Play(string clip)
		{
			playing = clip;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
	}
}
