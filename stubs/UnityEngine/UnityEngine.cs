// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts call,
// doing the plain work behind them, and for the host's part AddComponent, SendMessage, GameObject.scene,
// GUI.click, GUI.drawn, Input.keyUp and Application.EndFrame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		// The loaded scene's objects.
		public static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public Renderer renderer = new Renderer();
		public Collider2D collider2D = new Collider2D();
		public AudioSource audio = new AudioSource();

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
		}

		public static GameObject Find(string name) => scene.Find(o => o.name == name);

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Calls the method of that name, private or public, on each of the object's behaviours that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components)
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
	}

	public class MonoBehaviour : Component { }

	public class Renderer
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		// Null until a script sets it.
		public Color? color;
	}

	public readonly record struct Color(float r, float g, float b, float a)
	{
		public static Color green => new Color(0, 1, 0, 1);
		public override string ToString() => this == green ? "green" : $"RGBA({r}, {g}, {b}, {a})";
	}

	public class Collider2D
	{
		public bool enabled = true;
	}

	public class Collision2D
	{
		// The other object of the collision.
		public GameObject gameObject;
	}

	public class AudioSource
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class GUISkin : Object { }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero => new Vector2();
	}

	public enum KeyCode { Escape }
	public enum ScaleMode { ScaleToFit }

	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, string> saved = new Dictionary<string, string>();
		public static bool HasKey(string key) => saved.ContainsKey(key);
		public static string GetString(string key) => saved.TryGetValue(key, out var value) ? value : "";
		public static void SetString(string key, string value) => saved[key] = value;
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Mathf
	{
		// Math.Round rounds half to even, as the engine does.
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		// The key released in this frame, if any.
		public static KeyCode? keyUp;
		public static bool GetKeyUp(KeyCode key) => keyUp == key;
	}

	public static class Application
	{
		public static int loadedLevel;
		static int levelToLoad = -1;

		public static void LoadLevel(int index) => levelToLoad = index;

		// Ends the frame: drops the pending click and key, and carries out LoadLevel, whose scene's objects go.
		// True when a level was loaded.
		public static bool EndFrame()
		{
			GUI.click = null;
			Input.keyUp = null;
			if (levelToLoad < 0)
				return false;
			GameObject.scene.Clear();
			loadedLevel = levelToLoad;
			levelToLoad = -1;
			return true;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		// The text of the button that a click waits on, and what each call drew.
		public static string click;
		public static readonly List<string> drawn = new List<string>();

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		public static void Box(Rect position, string text) => drawn.Add("box " + text);

		public static bool Button(Rect position, string text)
		{
			drawn.Add((enabled ? "button " : "button (off) ") + text);
			if (!enabled || click != text)
				return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image) => Button(position, image.name);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => drawn.Add("texture " + image.name);
	}
}
