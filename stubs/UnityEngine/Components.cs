// Stand-in for the Unity engine's built-in components, its UI, events and scene manager (UnityEngine,
// UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement). They hold the state the scripts set;
// a sound played is printed by its object's name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public Collision(GameObject other) => gameObject = other;
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Debug.Log("Sound: " + gameObject.name);
		public void Stop() => Debug.Log("Sound stopped: " + gameObject.name);
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Sprite : Object
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public class ParticleSystem : Component
	{
		public float startRotation;
		public int particleCount { get; private set; }
		/// <summary>
		/// The count here only ever grows; in Unity, particles die at the end of their lifetime and
		/// particleCount falls.
		/// </summary>
		public void Emit(int count) => particleCount += count;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name => Application.loadedLevelName;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene();
	}
}
