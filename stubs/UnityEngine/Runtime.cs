// A plain stand-in for Unity's engine: input, time, levels, GUI and the player loop, which the
// host drives one Engine.Frame call a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum Space { World, Self }

	public enum KeyCode { RightArrow, LeftArrow, Space, Tab }

	public static class Input {

		internal static KeyCode[] held = new KeyCode[0];
		internal static KeyCode[] pressed = new KeyCode[0];

		public static bool GetKey(KeyCode key) { return Array.IndexOf(held, key) >= 0; }
		public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(pressed, key) >= 0; }
	}

	public static class Time {

		/// <summary>
		/// The host's to set; each frame advances time by it.
		/// </summary>
		public static float deltaTime = 0.1f;
	}

	public static class Application {

		public static int loadedLevel { get; private set; }
		public static bool isLoadingLevel { get; internal set; }

		/// <summary>
		/// The load ends with the frame, when every object not kept by DontDestroyOnLoad is gone.
		/// </summary>
		public static void LoadLevel(int index) {
			loadedLevel = index;
			isLoadingLevel = true;
		}
	}

	public class GUIStyle {
	}

	public static class GUI {

		/// <summary>
		/// The text of this frame's box, for the host to print; null when none was drawn.
		/// </summary>
		public static string boxText;

		public static void Box(Rect position, string text, GUIStyle style) {
			boxText = text;
		}
	}

	public class WaitForSeconds {

		internal float until;

		public WaitForSeconds(float seconds) {
			until = Engine.time + seconds;
		}
	}

	public static class Engine {

		/// <summary>
		/// Every GameObject of the loaded level and those kept from before.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		internal static float time;

		/// <summary>
		/// Awake, then OnEnable if enabled, for each behaviour that is new since the last call, as
		/// Unity does when it loads a scene; each frame begins with it.
		/// </summary>
		public static void Awaken() {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.awake) continue;
				behaviour.awake = true;
				behaviour.Call("Awake");
				if (behaviour.enabled) behaviour.Call("OnEnable");
			}
		}

		private static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects) {
				foreach (Component component in gameObject.GetComponents()) {
					if (component is MonoBehaviour) behaviours.Add((MonoBehaviour)component);
				}
			}
			return behaviours;
		}

		/// <summary>
		/// Runs one frame with these keys held: Awaken, Start, Update, coroutines, OnGUI, then the end
		/// of a level load. Returns whether a level was loaded.
		/// </summary>
		public static bool Frame(params KeyCode[] held) {
			frame++;
			time += Time.deltaTime;
			Input.pressed = Array.FindAll(held, key => !Input.GetKey(key));
			Input.held = held;

			Awaken();
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && behaviour.started) behaviour.Call("Update");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				behaviour.ResumeCoroutines();
			}
			GUI.boxText = null;
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && behaviour.started) behaviour.Call("OnGUI");
			}

			if (!Application.isLoadingLevel) return false;
			objects.RemoveAll(gameObject => !gameObject.kept);
			Application.isLoadingLevel = false;
			return true;
		}
	}
}
