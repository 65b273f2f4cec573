/*
 * Stands in for the Unity engine: the host's part and the object model. The host runs frames
 * (Awake, Start, Update, due coroutines and OnGUI of every component, in the order they were
 * added), sets the screen through the main camera and the pen, and records what the scripts ask of
 * it: scene loads, opened URLs, analytics events, GUI draws and ads shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 0.02f;
		static int frameCount;
		static double time => frameCount * (double)frameTime;

		// The pen on screen (origin bottom-left) and whether it is held down this frame.
		public static Vector2 pen;
		public static bool penHeld;
		internal static bool penHeldBefore;

		public static ShowResult adResult = ShowResult.Finished;
		internal static int activeSceneIndex;
		public static List<string> loadedScenes = new List<string> ();
		public static List<string> openedURLs = new List<string> ();
		public static List<string> adsShown = new List<string> ();
		public static List<KeyValuePair<string, IDictionary<string, object>>> analyticsEvents = new List<KeyValuePair<string, IDictionary<string, object>>> ();
		public static List<Texture> guiDraws = new List<Texture> ();

		internal static List<Component> components = new List<Component> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();

		public static void Reset ()
		{
			frameCount = 0;
			pen = Vector2.zero;
			penHeld = penHeldBefore = false;
			adResult = ShowResult.Finished;
			activeSceneIndex = 0;
			loadedScenes.Clear ();
			openedURLs.Clear ();
			adsShown.Clear ();
			analyticsEvents.Clear ();
			guiDraws.Clear ();
			components.Clear ();
			coroutines.Clear ();
			PlayerPrefs.values.Clear ();
			GUI.color = new Color (1, 1, 1, 1);
		}

		public static void Frame ()
		{
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (!behaviour.awake && !behaviour.destroyed) {
					behaviour.awake = true;
					behaviour.Call ("Awake");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (!behaviour.started && !behaviour.destroyed) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (behaviour.started && !behaviour.destroyed) {
					behaviour.Call ("Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray ()) {
				if (time >= coroutine.resumeAt) {
					coroutines.Remove (coroutine);
					if (!coroutine.owner.destroyed) {
						Run (coroutine);
					}
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (behaviour.started && !behaviour.destroyed) {
					behaviour.Call ("OnGUI");
				}
			}
			penHeldBefore = penHeld;
			frameCount++;
			foreach (Component component in components.Where (component => component.destroyed).ToArray ()) {
				Remove (component);
			}
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++) {
				Frame ();
			}
		}

		// Unity's LoadScene: every object not kept by DontDestroyOnLoad goes with the old scene.
		internal static void LoadScene (string scene)
		{
			loadedScenes.Add (scene);
			foreach (Component component in components.ToArray ()) {
				if (!component.gameObject.keptOnLoad) {
					Object.Destroy (component);
				}
			}
		}

		// Unity removes a destroyed component at the end of the frame; until then it is still found.
		internal static void Remove (Component component)
		{
			component.gameObject.components.Remove (component);
			components.Remove (component);
		}

		internal static void Run (Coroutine coroutine)
		{
			if (coroutine.routine.MoveNext ()) {
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				coroutine.resumeAt = time + (wait == null ? frameTime : wait.seconds);
				coroutines.Add (coroutine);
			}
		}

		static MonoBehaviour[] Behaviours ()
		{
			return components.OfType<MonoBehaviour> ().ToArray ();
		}
	}

	public class Object
	{
		public string name;

		public static void Destroy (Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				foreach (Component component in gameObject.components.ToArray ()) {
					Destroy (component);
				}
			}
			Component destroyed = obj as Component;
			if (destroyed != null) {
				destroyed.destroyed = true;
			}
		}

		public static void DestroyImmediate (Object obj)
		{
			Component destroyed = obj as Component;
			if (destroyed != null) {
				destroyed.destroyed = true;
				Host.Remove (destroyed);
			}
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)original.Clone ();
		}

		protected virtual Object Clone ()
		{
			return (Object)MemberwiseClone ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool keptOnLoad;

		public GameObject (string name)
		{
			this.name = name;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			// Unity refuses a second UI graphic on one object.
			if (component is UI.Graphic && GetComponent<UI.Graphic> () != null) {
				Debug.Log ("Can't add " + typeof (T).Name + " to " + name + ": it already has a graphic");
				return null;
			}
			component.gameObject = this;
			components.Add (component);
			Host.components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool destroyed;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Host.Run (new Coroutine { routine = routine, owner = this });
		}

		// Unity finds a script's messages by name, whatever their access.
		internal void Call (string message)
		{
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
