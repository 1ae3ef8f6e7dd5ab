// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call, as plain state.
// The built-in components: no rendering, audio or physics engine, only the state that scripts set and a test can read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	//orthographic, looking along +z
	public class Camera : Behaviour {

		public float orthographicSize = 5;

		public static Camera main {
			get { return Host.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return transform.position + new Vector3((p.x / pixelWidth * 2 - 1) * orthographicSize * aspect, (p.y / pixelHeight * 2 - 1) * orthographicSize, p.z);
		}

		//for the host: where a point of the world is on the screen
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3((d.x / (orthographicSize * aspect) + 1) * pixelWidth / 2, (d.y / orthographicSize + 1) * pixelHeight / 2, d.z);
		}

		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = Vector3.forward };
		}
	}

	public class Material {

		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat (string name, float value) {
			floats[name] = value;
		}

		public float GetFloat (string name) {
			float value;
			return floats.TryGetValue(name, out value) ? value : 0;
		}
	}

	public class Renderer : Component {

		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {

		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class TextMesh : Component {

		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour {

		public string lastTrigger;

		/// <summary>
		/// Only the last trigger name is kept, and no animation state machine runs from it.
		/// </summary>
		public void SetTrigger (string name) {
			lastTrigger = name;
		}
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public bool loop, isPlaying;

		/// <summary>
		/// Play only sets isPlaying, which then stays true until Stop is called; in Unity,
		/// isPlaying turns false by itself once a clip that does not loop has played out.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component {

		public bool enableEmission = true;
		public bool isPlaying;

		public void Play () {
			Play(true);
		}

		public void Play (bool withChildren) {
			isPlaying = true;
		}
	}

	public struct Keyframe {

		public float time, value;

		public Keyframe (float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	//straight lines between the keys
	public class AnimationCurve {

		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) {
			this.keys = keys;
		}

		public float Evaluate (float time) {
			if (keys.Length == 0)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>
	/// No gravity acts on these bodies here, unlike Unity, where a Rigidbody2D falls under gravity
	/// by default.
	/// </summary>
	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float mass = 1, angularVelocity;
		public bool fixedAngle;

		public void AddForce (Vector2 force) {
			velocity += force / mass * Host.step;
		}

		public void AddTorque (float torque) {
			angularVelocity += torque / mass * Host.step;
		}
	}

	//a circle
	public class Collider2D : Component {

		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision2D {

		public Transform transform;
	}

	public struct RaycastHit2D {

		public Vector2 point;
		public Transform transform;

		public static implicit operator bool (RaycastHit2D hit) {
			return hit.transform;
		}
	}

	public static class Physics2D {

		//the nearest collider that the ray crosses; one that holds the origin is not hit
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) {
			Vector2 d = direction.normalized;
			RaycastHit2D nearest = new RaycastHit2D();
			float best = distance;
			foreach (Collider2D c in Host.Live<Collider2D>()) {
				Vector2 to = (Vector2)c.transform.position - origin;
				float along = to.x * d.x + to.y * d.y;
				float off = to.magnitude * to.magnitude - along * along;
				if (to.magnitude < c.radius || off > c.radius * c.radius)
					continue;
				float t = along - Mathf.Sqrt(c.radius * c.radius - off);
				if (t >= 0 && t <= best) {
					best = t;
					nearest = new RaycastHit2D { point = origin + d * t, transform = c.transform };
				}
			}
			return nearest;
		}
	}
}
