// Stand-in for the Unity engine: Time, Input and KeyCode (the host drives both).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time {
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This is fixed at 0.02 and read-only in this stub, while Unity lets scripts set it.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
		public static float time { get; internal set; }
		// Follows game time
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// Only these keys exist, and their numeric values differ from Unity's KeyCode values.
	/// </summary>
	public enum KeyCode { None, Z, X, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Return, Space }

	public static class Input {
		internal static HashSet<KeyCode> FPressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> FHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> FDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> FKey = new HashSet<KeyCode>();
		static HashSet<KeyCode> FUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> FLast = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode _k){ return FDown.Contains(_k); }
		public static bool GetKey(KeyCode _k){ return FKey.Contains(_k); }
		public static bool GetKeyUp(KeyCode _k){ return FUp.Contains(_k); }

		// Pressed keys and newly held keys are down for this frame
		internal static void Begin_Frame(){
			FKey.UnionWith(FHeld);
			FKey.UnionWith(FPressed);
			foreach (KeyCode _k in FKey){
				if (FPressed.Contains(_k) || !FLast.Contains(_k)){
					FDown.Add(_k);
				}
			}
			foreach (KeyCode _k in FLast){
				if (!FKey.Contains(_k)){
					FUp.Add(_k);
				}
			}
			FPressed.Clear();
		}

		internal static void End_Frame(){
			FLast.Clear();
			FLast.UnionWith(FKey);
			FKey.Clear();
			FDown.Clear();
			FUp.Clear();
		}

		internal static void Clear(){
			FPressed.Clear();
			FHeld.Clear();
			FLast.Clear();
			End_Frame();
		}
	}
}
