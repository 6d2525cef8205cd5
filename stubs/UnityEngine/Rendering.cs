// A stand-in for the Unity engine: cameras, renderers, materials, GUI elements and screen settings,
// written from the game's calls. There is no renderer: these keep the state the scripts set, and
// GUI.Label and GUI.DrawTexture keep what the last OnGUI pass drew so that the host can print it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		internal Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		// Each renderer has its own copy, as the scripts expect when they change one.
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		internal override void OnCloned() { if (own != null) own = new Material(own); }
	}

	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		internal override void OnCloned() { base.OnCloned(); positions = (Vector3[])positions.Clone(); }
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		internal bool loop;
		internal float startTime = float.NaN;
		internal override void OnAdded() { startTime = Time.time; }
		internal override void OnCloned() { startTime = Time.time; }
		// A non-looping system is alive until its duration has passed.
		public bool IsAlive() { return loop || Time.time - startTime < duration; }
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Color backgroundColor;
		/// <summary>
		/// Get-only here and taken from the screen size; Unity also lets scripts set a camera's
		/// aspect.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main { get { return Host.MainCamera(); } }

		float HalfHeight() { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float u = position.x / Screen.width * 2f - 1f, v = position.y / Screen.height * 2f - 1f;
			float h = HalfHeight();
			Vector3 local = new Vector3(u * h * aspect, v * h, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight();
			if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0f);
			return new Vector3((local.x / (local.z * h * aspect) + 1f) * 0.5f, (local.y / (local.z * h) + 1f) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight();
			Vector3 local = new Vector3((position.x * 2f - 1f) * h * aspect * position.z, (position.y * 2f - 1f) * h * position.z, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color ambientLight;
	}

	public static class QualitySettings
	{
		internal static int level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static bool showCursor = true;
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		/// <summary>
		/// GUIText keeps this empty rect here, while Unity gives the screen area that the text
		/// covers.
		/// </summary>
		public virtual Rect GetScreenRect() { return new Rect(); }
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
		// The texture's place on screen: its viewport position plus the pixel inset.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { Host.Drawn.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { Host.Drawn.Add("[" + (image != null ? image.name : "texture") + "]"); }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Does nothing here; in Unity it rotates the GUI matrix for what OnGUI draws next.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
