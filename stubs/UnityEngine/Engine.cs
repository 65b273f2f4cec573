/*
 * Stands in for the Unity engine: textures, sounds, the camera, input, GUI, PlayerPrefs,
 * Application, Debug and the UI rect transform. Nothing is rendered or heard: textures hold their
 * pixels, and what is drawn, played or opened is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		// A new texture is blank: opaque white.
		public Texture2D (int width, int height)
		{
			Resize (width, height);
			Array.Fill (pixels, new Color (1, 1, 1, 1));
		}

		public bool Resize (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			return true;
		}

		public Color[] GetPixels () => (Color[])pixels.Clone ();

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy (pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels (Color[] colors) => SetPixels (0, 0, width, height, colors, 0);

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy (colors, row * blockWidth, pixels, (y + row) * width + x, blockWidth);
			}
		}

		// Uploads the pixels to the graphics card; there is none here, so the pixels are already final.
		public void Apply ()
		{
		}

		protected override Object Clone ()
		{
			Texture2D copy = (Texture2D)base.Clone ();
			copy.pixels = GetPixels ();
			return copy;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play () => isPlaying = true;
		public void PlayOneShot (AudioClip oneShot) => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class Camera : Component
	{
		// The screen: the host sets its size here.
		public Rect pixelRect;
		public Matrix4x4 projectionMatrix;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public static Camera main => Host.components.OfType<Camera> ().FirstOrDefault ();
	}

	public static class Input
	{
		public static Vector3 mousePosition => new Vector3 (Host.pen.x, Host.pen.y, 0);

		public static bool GetMouseButton (int button) => button == 0 && Host.penHeld;
		public static bool GetMouseButtonDown (int button) => GetMouseButton (button) && !Host.penHeldBefore;
		public static bool GetKey (string name) => name == "mouse 0" && GetMouseButton (0);
		public static bool GetKeyDown (string name) => name == "mouse 0" && GetMouseButtonDown (0);
		public static bool GetKeyUp (string name) => name == "mouse 0" && !Host.penHeld && Host.penHeldBefore;
	}

	public static class GUI
	{
		public static Color color = new Color (1, 1, 1, 1);

		public static void DrawTexture (Rect position, Texture image) => Host.guiDraws.Add (image);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) => values.TryGetValue (key, out object value) ? (int)value : defaultValue;
		public static void SetInt (string key, int value) => values[key] = value;
		public static float GetFloat (string key, float defaultValue) => values.TryGetValue (key, out object value) ? (float)value : defaultValue;
		public static void SetFloat (string key, float value) => values[key] = value;
	}

	public static class Application
	{
		public static void OpenURL (string url) => Host.openedURLs.Add (url);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	// Here a rect transform's rect is where it stands on the screen, in pixels from the bottom-left.
	public class RectTransform : Component
	{
		public Rect rect;
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint (RectTransform rect, Vector2 screenPoint) => rect.rect.Contains (screenPoint);
	}
}
