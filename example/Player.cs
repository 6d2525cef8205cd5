// The host's part of the example: a player's fingers, keys and mouse, fed to the engine stand-in one
// frame at a time, and what a player would see on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player
{
	sealed class Gesture
	{
		public int finger;
		public Vector2 from, to;
		public float until;
		public int step;
	}

	readonly List<Gesture> gestures = new List<Gesture>();
	int nextFinger;

	public void Tap(Vector2 at) { Hold(at, 0f); }

	// A finger held in one place; it lifts on the first frame after the given real seconds.
	public void Hold(Vector2 at, float seconds)
	{
		OnScreen(at);
		gestures.Add(new Gesture { finger = nextFinger++, from = at, to = at, until = Time.realtimeSinceStartup + seconds });
	}

	// A quick stroke: down, moved to the end point on the next frame, lifted on the one after.
	public void Swipe(Vector2 from, Vector2 to)
	{
		OnScreen(from);
		gestures.Add(new Gesture { finger = nextFinger++, from = from, to = to, until = -1f });
	}

	public void Frame()
	{
		var touches = new List<Touch>();
		foreach (Gesture g in gestures.ToList())
		{
			TouchPhase phase;
			Vector2 at = g.from;
			if (g.step == 0) phase = TouchPhase.Began;
			else if (g.until < 0f) { at = g.to; phase = g.step == 1 ? TouchPhase.Moved : TouchPhase.Ended; }
			else phase = Time.realtimeSinceStartup >= g.until ? TouchPhase.Ended : TouchPhase.Stationary;
			touches.Add(new Touch(g.finger, at, phase));
			g.step++;
			if (phase == TouchPhase.Ended) gestures.Remove(g);
		}
		Host.SetTouches(touches.ToArray());
		Host.Frame();
	}

	// Runs frames until the given real seconds have passed.
	public void Run(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end - 1e-4f && !Host.Quitted) Frame();
	}

	// Runs frames until the condition holds, for at most the given real seconds; tells whether it held.
	public bool RunUntil(Func<bool> condition, float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (!condition())
		{
			if (Time.realtimeSinceStartup >= end || Host.Quitted) return false;
			Frame();
		}
		return true;
	}

	// A finger can touch only the screen.
	static void OnScreen(Vector2 at)
	{
		if (at.x < 0 || at.x >= UnityEngine.Screen.width || at.y < 0 || at.y >= UnityEngine.Screen.height)
			throw new ArgumentException(string.Format("nothing on screen at {0:F0} {1:F0}", at.x, at.y));
	}

	public static GameObject Find(string name) { return Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

	// On screen: an active object, and a GUI texture only while it is drawn.
	public static bool Shown(string name) { GameObject g = Find(name); return g != null && (g.guiTexture == null || g.guiTexture.enabled); }

	// Where a player would touch an object: the centre of a GUI texture, or where the main camera shows a
	// world object.
	public static Vector2 ScreenPointOf(string name)
	{
		GameObject g = Find(name);
		if (g == null) throw new ArgumentException("nothing named " + name + " on screen");
		return ScreenPointOf(g);
	}

	public static Vector2 ScreenPointOf(GameObject g)
	{
		GUITexture t = g.guiTexture;
		if (t != null)
		{
			Rect r = t.GetScreenRect();
			return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		}
		Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(g.transform.position);
		if (p.z <= 0) throw new ArgumentException(g.name + " is behind the camera");
		return p;
	}

	// What a player would see: the scene, enabled GUI textures, texts and labels, and the ride.
	public static string Screen()
	{
		var lines = new List<string>();
		var shown = Host.Objects.Where(g => g.activeInHierarchy);
		lines.Add(string.Format("[real {0:F1} s, game {1:F1} s] scene {2}", Time.realtimeSinceStartup, Time.time, Application.loadedLevel));
		var textures = shown.Where(g => g.guiTexture != null && g.guiTexture.enabled && g.guiTexture.color.a > 0.01f).Select(g => g.name).ToList();
		if (textures.Count > 0) lines.Add("  shows: " + string.Join(", ", textures));
		var texts = shown.Where(g => g.guiText != null && g.guiText.enabled && g.guiText.text != "").Select(g => g.name + " \"" + g.guiText.text + "\"").ToList();
		if (texts.Count > 0) lines.Add("  texts: " + string.Join(", ", texts));
		var labels = Host.Drawn.Where(d => !d.StartsWith("[")).ToList();
		if (labels.Count > 0) lines.Add("  labels: " + string.Join(" | ", labels));
		BikeController_CSharp bike = shown.Select(g => g.GetComponent<BikeController_CSharp>()).FirstOrDefault(b => b != null);
		if (bike != null)
		{
			Vector3 p = bike.transform.position;
			lines.Add(string.Format("  bike at ({0:F0}, {1:F1}, {2:F1}) speed {3:F0} lane {4} gear {5} health {6} boost {7:F0}%",
				p.x, p.y, p.z, bike.bikeVelocity, bike.GetLaneNumber(), bike.CurrentGear, bike.GetHealth(), BoostPercent()));
			lines.Add(string.Format("  enemies: {0} drones, {1} twisters",
				shown.Count(g => g.GetComponent<DroneMovement_CSharp>() != null), shown.Count(g => g.GetComponent<TwisterMovement_CSharp>() != null)));
		}
		GameObject ship = Host.Objects.FirstOrDefault(g => g.GetComponent<MA_PlayerControl>() != null);
		if (ship != null)
			lines.Add(string.Format("  ship {0} ({1:F1}, {2:F1}), {3} enemies, {4} lasers, {5} explosions",
				ship.activeSelf ? "at" : "gone from", ship.transform.position.x, ship.transform.position.y, shown.Count(g => g.GetComponent<MA_EnemyOne>() != null),
				shown.Count(g => g.GetComponent<MA_Laser>() != null), shown.Count(g => g.GetComponent<MA_DestroyFinishedParticle>() != null)));
		return string.Join(Environment.NewLine, lines);
	}

	// The boost bar's height against its full height.
	static float BoostPercent()
	{
		GameObject bar = Find("GUI_Boost_Bar");
		return bar == null ? 0f : bar.guiTexture.pixelInset.height / (UnityEngine.Screen.height * 0.51f) * 100f;
	}
}
