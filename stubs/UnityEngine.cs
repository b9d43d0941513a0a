// Stand-in for Unity (UnityEngine): only the members the game calls. Nothing is rendered;
// Debug.Log writes to the console, Time is advanced by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		/// <summary>
		/// Compares exactly, unlike Unity, where == treats vectors within about 1e-5 of each other
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Cos(float a) { return (float)Math.Cos(a); }
		public static float Sin(float a) { return (float)Math.Sin(a); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float realtimeSinceStartup;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
		public static int qualityLevel;
		/// <summary>
		/// The second argument is ignored and only the level is stored; Unity also applies that
		/// level's settings.
		/// </summary>
		public static void SetQualityLevel(int level, bool applyExpensiveChanges) { qualityLevel = level; }
	}

	public class Object
	{
		public string name;
	}

	public class Transform
	{
		private Transform myParent;
		public readonly List<Transform> children = new List<Transform>();
		public GameObject gameObject;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		public Quaternion localRotation;
		public Transform transform { get { return this; } }

		public Transform parent
		{
			get { return myParent; }
			set
			{
				// Keeps localPosition, so the world position shifts with the new parent; Unity's
				// parent setter keeps the world position.
				if (myParent != null) myParent.children.Remove(this);
				myParent = value;
				if (myParent != null) myParent.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Adds only the parent's position, ignoring the parent rotation and scale that Unity
			// applies.
			get { return myParent == null ? localPosition : myParent.position + localPosition; }
			set { localPosition = myParent == null ? value : value - myParent.position; }
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		private readonly List<Component> myComponents = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject(string name = "GameObject") { this.name = name; transform.gameObject = this; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			myComponents.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in myComponents) if (c is T t) return t;
			return null;
		}
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			internal ParticleSystem mySystem;
			public bool loop { get { return mySystem.myLoop; } set { mySystem.myLoop = value; } }
		}

		private bool myLoop;
		public bool isPlaying;
		public MainModule main { get { return new MainModule { mySystem = this }; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Component
	{
		public float orthographicSize = 5.4f;
	}
}
