using UnityEngine;
using Xunit;

//the stand-in's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test is a new run of the game on the Unity stand-in; scenes are built inside Host.Build, as a scene file loads
public abstract class Scene {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a reset.
	/// </summary>
	protected Scene () {
		Host.Reset();
	}

	protected static GameObject Make (string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged") {
		return Example.Make(name, x, y, parent, tag);
	}

	protected static Camera MainCamera () {
		GameObject cam = Make("camera", 0, 0, null, "MainCamera");
		// At z -10 the camera sits back from the objects built at x, y, so they map to screen
		// points.
		cam.transform.position = new Vector3(0, 0, -10);
		return cam.AddComponent<Camera>();
	}

	//a menu button: a collider that MenuClickTrigger answers, triggering the script T on it
	protected static T Button<T> (string name, float x, float y, Transform parent = null) where T : MonoBehaviour, new() {
		GameObject b = Make(name, x, y, parent);
		// The collider is what the mouse hit test finds, so without it the click misses.
		b.AddComponent<Collider2D>();
		T script = b.AddComponent<T>();
		b.AddComponent<MenuClickTrigger>().trigger = new MonoBehaviour[] { script };
		return script;
	}

	//a pickup or a trap: touching the player triggers the script T on it
	protected static T Pickup<T> (string name, float x, float y) where T : MonoBehaviour, new() {
		GameObject p = Make(name, x, y);
		// The collider is what the player touches.
		p.AddComponent<Collider2D>();
		EnvironmentHit hit = p.AddComponent<EnvironmentHit>();
		T script = p.AddComponent<T>();
		hit.triggerOnPlayerCollision = new MonoBehaviour[] { script };
		return script;
	}

	protected static void Point (GameObject target) {
		Vector3 s = Camera.main.WorldToScreenPoint(target.transform.position);
		// Depth is dropped, since a mouse position is only screen x and y.
		Input.mousePosition = new Vector3(s.x, s.y, 0);
	}

	//the player clicks it, then lets go; the button takes clicks again after a quarter second
	protected static void Click (Component target, int button = 0) {
		Point(target.gameObject);
		Input.SetMouseButton(button, true);
		Host.Frame();
		Input.SetMouseButton(button, false);
		Host.Run(0.3f);
	}
}
