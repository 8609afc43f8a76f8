// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members the scripts in
// src/ call, plus Engine.PlayFrame, which plays one frame as the engine's player loop does. Positions
// are plain offsets from the parent (no rotation or scale), and a Camera maps one screen pixel to one
// world unit from its own position.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		/// <summary>
		/// Any index other than 0 gives y here, unlike Unity, which throws for an index outside 0
		/// and 1.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : y; } }

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(Vector3 a, float d) { return d * a; }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 zero { get { return new Vector4(0, 0, 0, 0); } }

		public float this[int index]
		{
			get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : w; }
			set
			{
				if (index == 0) x = value;
				else if (index == 1) y = value;
				else if (index == 2) z = value;
				else w = value;
			}
		}

		public static Vector4 operator /(Vector4 a, float d) { return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d); }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size { get { return new Vector2(width, height); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		static byte ToByte(float f) { return (byte)(Mathf.Clamp01(f) * 255f + 0.5f); }

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
	}

	/// <summary>
	/// Keyframes joined by straight lines; before the first key and after the last the end values hold.
	/// </summary>
	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Between keys this stub interpolates linearly, unlike Unity, which follows each key's
		/// tangents. The two agree only where the tangents make straight segments.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
			{
				return 0f;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				if (time < keys[i].time)
				{
					Keyframe a = keys[i - 1];
					float t = Mathf.Clamp01((time - a.time) / (keys[i].time - a.time));
					return a.value + (keys[i].value - a.value) * t;
				}
			}
			return time < keys[0].time ? keys[0].value : keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}

	public class Object
	{
		public static implicit operator bool(Object exists)
		{
			// This only tests for null, unlike Unity, where a destroyed object also converts to
			// false.
			return !ReferenceEquals(exists, null);
		}

		/// <summary>
		/// No renderer holds an asset's memory here, so there is nothing to free.
		/// </summary>
		public static void Destroy(Object obj)
		{
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public string name;
		public bool activeSelf = true;
		public Transform transform { get; private set; }

		/// <summary>
		/// Listing typeof(RectTransform) gives the object a RectTransform in place of its Transform.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
			{
				AddComponent(type);
			}
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Awaken();
		}

		/// <summary>
		/// On an inactive object the new behaviour's Awake waits until the object is activated.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Awaken();
			return component;
		}

		void Awaken()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => !b.awake).ToArray())
			{
				behaviour.awake = true;
				behaviour.Send("Awake", null);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Awaken();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This object's and its active children's components, skipping inactive objects and all below them.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			if (!activeSelf)
			{
				return new T[0];
			}
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>
		/// Calls the method of that name, with value when it takes a parameter, on each component.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A component without a matching method is skipped silently here, unlike Unity, whose
			// default options log an error when no component receives the message.
			foreach (Component component in components.ToArray())
			{
				component.Send(methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal void Send(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method != null)
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;
		internal bool started;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			// Setting the parent leaves localPosition unchanged, so the world position moves with
			// the new parent. Unity's parent setter instead keeps the world position and changes
			// the local one.
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}

	public class Camera : Component
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + position;
		}
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public float startWidth;
		public float endWidth;

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		public Material(Material source)
		{
			if (source != null)
			{
				color = source.color;
			}
		}
	}

	/// <summary>
	/// What the renderer reads from the sprite's atlas entry, given here directly.
	/// </summary>
	public class Sprite : Object
	{
		public Vector4 outerUV;
		public Vector4 innerUV;
		public Vector4 padding;
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// The screen point through the camera (or as it is without one), on the rectangle's plane.
		/// </summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			Vector3 point = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
			worldPoint = new Vector3(point.x, point.y, rect.position.z);
			// This always returns true, unlike Unity, which returns false when the camera's ray
			// does not meet the rectangle's plane.
			return true;
		}
	}

	/// <summary>
	/// The host's player loop.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Sets Time.deltaTime, then on every behaviour of an active object calls Start the first time
		/// and Update.
		/// </summary>
		public static void PlayFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (GameObject go in GameObject.all.ToArray())
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!go.activeInHierarchy)
					{
						break;
					}
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Send("Start", null);
					}
					behaviour.Send("Update", null);
				}
			}
		}
	}
}

namespace UnityEngine.Sprites
{
	public static class DataUtility
	{
		public static Vector4 GetOuterUV(Sprite sprite) { return sprite.outerUV; }
		public static Vector4 GetInnerUV(Sprite sprite) { return sprite.innerUV; }
		public static Vector4 GetPadding(Sprite sprite) { return sprite.padding; }
	}
}
