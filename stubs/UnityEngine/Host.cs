// Stand-in for the Unity engine: the host part Unity has no API for (frame loop, keys, transcript, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host {
		public static List<string> Transcript = new List<string>();
		public static bool Echo = true;
		public static bool Quitting = false;

		internal static LinkedList<GameObject> FObjects = new LinkedList<GameObject>();
		internal static List<MonoBehaviour> FStart_List = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> FUpdate_List = new List<MonoBehaviour>();
		internal static List<Coroutine> FRoutines = new List<Coroutine>();
		internal static double FTime = 0;

		internal sealed class TMsgs {
			/// <summary>
			/// Only these six messages are ever looked up and sent in this stub, while Unity also
			/// sends FixedUpdate, LateUpdate and others.
			/// </summary>
			internal MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy;
		}
		static Dictionary<Type, TMsgs> FMsgs = new Dictionary<Type, TMsgs>();

		// Message methods of a type, any access, declared in it or a base class
		internal static TMsgs Get_Msgs(Type _t){
			TMsgs _msgs;
			if (!FMsgs.TryGetValue(_t, out _msgs)){
				_msgs = new TMsgs();
				_msgs.Awake = Find_Msg(_t, "Awake");
				_msgs.OnEnable = Find_Msg(_t, "OnEnable");
				_msgs.Start = Find_Msg(_t, "Start");
				_msgs.Update = Find_Msg(_t, "Update");
				_msgs.OnDisable = Find_Msg(_t, "OnDisable");
				_msgs.OnDestroy = Find_Msg(_t, "OnDestroy");
				FMsgs[_t] = _msgs;
			}
			return _msgs;
		}

		static MethodInfo Find_Msg(Type _t, string _name){
			for (; (_t != null) && (_t != typeof(MonoBehaviour)); _t = _t.BaseType){
				MethodInfo _m = _t.GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (_m != null){
					return _m;
				}
			}
			return null;
		}

		// Like Unity, an exception in a message is printed and the frame goes on
		internal static void Call(MonoBehaviour _mono, MethodInfo _m){
			if (_m == null){
				return;
			}
			object _ret;
			try {
				_ret = _m.Invoke(_mono, BindingFlags.DoNotWrapExceptions, null, null, null);
			} catch (Exception _e){
				Print_Error(_e);
				return;
			}
			// Any message that returns an IEnumerator becomes a coroutine in this stub, while
			// Unity accepts this for Start but reports a script error for an Update that does so.
			if (_ret is IEnumerator){
				_mono.StartCoroutine((IEnumerator)_ret);
			}
		}

		internal static void Print_Error(Exception _e){
			string _at = (_e.StackTrace == null) ? "" : _e.StackTrace.Split('\n')[0].Trim();
			Print("error: " + _e.GetType().Name + ": " + _e.Message + " " + _at);
		}

		internal static void Stop_Routines(MonoBehaviour _mono){
			foreach (Coroutine _c in FRoutines){
				if (ReferenceEquals(_c.FOwner, _mono)){
					_c.FDone = true;
				}
			}
		}

		public static void Print(string _line){
			Transcript.Add(_line);
			if (Echo){
				Console.WriteLine(_line);
			}
		}

		// One frame: time, keys, Start, Update, then coroutines
		public static void Step(float _dt){
			FTime += _dt;
			Time.deltaTime = _dt;
			Time.time = (float)FTime;
			Time.realtimeSinceStartup = (float)FTime;
			Time.frameCount++;
			Input.Begin_Frame();
			MonoBehaviour[] _ary = FStart_List.ToArray();
			foreach (MonoBehaviour _mono in _ary){
				if (!_mono.FStarted && _mono.FOn){
					_mono.FStarted = true;
					Call(_mono, Get_Msgs(_mono.GetType()).Start);
				}
			}
			FStart_List.RemoveAll(Is_Started_Or_Dead);
			_ary = FUpdate_List.ToArray();
			foreach (MonoBehaviour _mono in _ary){
				if (_mono.FStarted && _mono.FOn){
					Call(_mono, Get_Msgs(_mono.GetType()).Update);
				}
			}
			FUpdate_List.RemoveAll(Is_Dead);
			Coroutine[] _routines = FRoutines.ToArray();
			foreach (Coroutine _c in _routines){
				if (!_c.FDone && _c.Ready()){
					_c.Run();
				}
			}
			FRoutines.RemoveAll(Is_Done);
			Input.End_Frame();
		}

		static bool Is_Started_Or_Dead(MonoBehaviour _mono){ return _mono.FStarted || _mono.FDestroyed; }
		static bool Is_Dead(MonoBehaviour _mono){ return _mono.FDestroyed; }
		static bool Is_Done(Coroutine _c){ return _c.FDone; }

		public static void Run(float _seconds, float _dt = 1f / 30f){
			int _n = (int)Math.Round(_seconds / _dt);
			if ((_n == 0) && (_seconds > 0f)){
				_n = 1;
			}
			for (int i = 0; i < _n; i++){
				Step(_dt);
			}
		}

		// Down and held during the next frame only
		public static void Press(KeyCode _k){
			Input.FPressed.Add(_k);
		}

		// Held from the next frame on; down on the first frame of the hold
		public static void Hold(KeyCode _k, bool _on){
			if (_on){
				Input.FHeld.Add(_k);
			} else {
				Input.FHeld.Remove(_k);
			}
		}

		// Destroys every object and clears time, keys, coroutines and the transcript
		public static void Reset(){
			GameObject[] _all = new GameObject[FObjects.Count];
			FObjects.CopyTo(_all, 0);
			foreach (GameObject _go in _all){
				Object.Destroy(_go);
			}
			FObjects.Clear();
			FStart_List.Clear();
			FUpdate_List.Clear();
			foreach (Coroutine _c in FRoutines){
				_c.FDone = true;
			}
			FRoutines.Clear();
			Input.Clear();
			FTime = 0;
			Time.deltaTime = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Transcript.Clear();
			Quitting = false;
		}
	}
}
