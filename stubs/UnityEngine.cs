// Stand-in for the Unity engine, which can't be had here: only the engine's members that the game's
// scripts, the example and the tests call, with the host's side that plays frames (Time.Frame) and
// moves the finger (Input). No rendering, physics or scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	/// <summary>
	/// Has no alpha channel in this stub, unlike Unity's Color, which also carries a.
	/// </summary>
	public record struct Color(float r, float g, float b)
	{
		public static readonly Color white = new Color(1f, 1f, 1f);
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static float value
		{
			// Never yields 1 in this stub, unlike Unity, whose value includes both ends of 0 to 1.
			get { return (float)random.NextDouble(); }
		}

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;

		// The host plays a frame.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			MonoBehaviour[] behaviours = MonoBehaviour.live.ToArray();
			foreach (string message in new[] { "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour behaviour in behaviours)
				{
					if (behaviour.enabled) behaviour.Send(message);
				}
			}
		}
	}

	public static class Screen
	{
		public static int width = 1080;
	}

	public static class Input
	{
		// Set by the host.
		public static Vector3 mousePosition;
		public static bool touching;

		public static bool GetMouseButton(int button)
		{
			// Ignores the button number in this stub, unlike Unity, which reports each mouse
			// button apart.
			return touching;
		}
	}

	public class Object
	{
		public static Object Instantiate(Object original)
		{
			// Accepts only a GameObject here; Unity also copies a component or any other Object.
			GameObject copy = ((GameObject)original).Copy();
			copy.Wake();
			return copy;
		}

		public static T[] FindObjectsOfType<T>()
		{
			return MonoBehaviour.live.OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();

		private GameObject(IEnumerable<Type> types)
		{
			components.Add(transform);
			components.AddRange(types.Select(type => (Component)Activator.CreateInstance(type, true)));
			components.ForEach(component => component.gameObject = this);
		}

		public GameObject(string name, params Type[] components) : this(components)
		{
			Wake();
		}

		internal static GameObject Prefab(params Type[] components)
		{
			return new GameObject(components.AsEnumerable());
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(components.Skip(1).Select(component => component.GetType()));
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy().transform.SetParent(copy.transform);
			}
			return copy;
		}

		internal void Wake()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
			{
				MonoBehaviour.live.Add(behaviour);
				behaviour.Send("Awake");
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Wake();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	// Turns about z alone.
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parent;
		private float angle;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Adds the parent's position only, ignoring its turn and scale, unlike Unity's
			// Transform.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(0f, 0f, (GetWorldAngle() % 360f + 360f) % 360f); }
			set { angle = value.z - (parent == null ? 0f : parent.GetWorldAngle()); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		private float GetWorldAngle()
		{
			return parent == null ? angle : parent.GetWorldAngle() + angle;
		}

		/// <summary>
		/// Keeps the local position and angle, unlike Unity's SetParent, which by default keeps the
		/// world ones.
		/// </summary>
		public void SetParent(Transform parent)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing it sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

		internal void Send(string message)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public sealed class Material
	{
		public Color color;
	}

	public class Renderer : Behaviour
	{
		public readonly Material material = new Material();
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
	}

	public sealed class TextMesh : Component
	{
		public string text;
		public Color color;
	}

	public sealed class Animation : Behaviour
	{
		// Its one clip lasts a second.
		private float end;

		public bool isPlaying
		{
			get { return Time.time < end; }
		}

		public void Play()
		{
			end = Time.time + 1f;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			switch (path)
			{
				case "Wall":
					return GameObject.Prefab(typeof(Wall));
				case "PointsDisplay":
					return GameObject.Prefab(typeof(TextMesh), typeof(MeshRenderer), typeof(Animation), typeof(PointsDisplay));
				case "PerfectStar":
					GameObject star = GameObject.Prefab(typeof(PerfectStar));
					GameObject.Prefab(typeof(SpriteRenderer)).transform.SetParent(star.transform);
					return star;
			}
			return null;
		}
	}
}
