// Plain stand-in for the Unity engine (not Unity's code): the components the game uses. No physics, rendering or
// audio engine: what a player would see or hear is printed.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// One screen unit is one world unit; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
	}

	public class Sprite
	{
		public string name;

		public override string ToString() => name;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set { field = value; Show("sprite", value); } }
		public Color color { get; set { field = value; Show("color", value); } } = new Color(1f, 1f, 1f, 1f);
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public struct ContactFilter2D
	{
		public bool useDepth;
		public bool useTriggers;
	}

	public class Collider2D : Component
	{
	}

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public Vector2 velocity;
		public float angularDrag;

		// The colliders of other objects within reach of the body in x and y.
		public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
		{
			int count = 0;
			foreach (GameObject other in Engine.objects)
			{
				Collider2D collider = other.GetComponent<Collider2D>();
				if (collider != null && other != gameObject && count < results.Length && Engine.Near(other.transform.position, transform.position))
				{
					results[count++] = collider;
				}
			}
			return count;
		}
	}

	public class HingeJoint2D : Component
	{
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
		public Vector2 connectedAnchor;
		public bool autoConfigureConnectedAnchor;
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		// No audio engine: a one-shot takes no time.
		public bool isPlaying => false;
		public float volume { get; set { field = value; Show("volume", value); } } = 1f;
		public float pitch { get; set { field = value; Show("pitch", value); } } = 1f;

		public void PlayOneShot(AudioClip clip) => Show("plays", clip.name + " at pitch " + pitch.ToString(System.Globalization.CultureInfo.InvariantCulture), true);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set { field = value; Show("text", value); } }
	}

	public class Image : Component
	{
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot
	{
		internal static AudioMixerSnapshot taken;
		public string name;

		public void TransitionTo(float timeToReach)
		{
			if (taken == this) return;
			taken = this;
			System.Console.WriteLine("Mixer snapshot: " + name);
		}
	}
}
