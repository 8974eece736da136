// Stand-in for the Unity engine: MonoBehaviour messages and coroutines, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour {
		internal bool FAwake = false;
		internal bool FStarted = false;
		internal bool FOn = false;

		// Awake on first activation, then OnEnable/OnDisable as enabled and active change
		internal void Refresh(bool _active){
			if (FDestroyed){
				return;
			}
			if (_active){
				_active = gameObject.activeInHierarchy;
			}
			Host.TMsgs _msgs = Host.Get_Msgs(GetType());
			if (_active && !FAwake){
				FAwake = true;
				FStarted = (_msgs.Start == null);
				if (_msgs.Start != null){
					Host.FStart_List.Add(this);
				}
				if (_msgs.Update != null){
					Host.FUpdate_List.Add(this);
				}
				Host.Call(this, _msgs.Awake);
				_active = gameObject.activeInHierarchy;
			}
			if (!_active){
				Host.Stop_Routines(this);
			}
			bool _on = _active && FEnabled && !FDestroyed;
			if (_on != FOn){
				FOn = _on;
				Host.Call(this, _on ? _msgs.OnEnable : _msgs.OnDisable);
			}
		}

		internal void Kill(){
			if (FDestroyed){
				return;
			}
			if (FOn){
				FOn = false;
				Host.Call(this, Host.Get_Msgs(GetType()).OnDisable);
			}
			Host.Stop_Routines(this);
			if (FAwake){
				Host.Call(this, Host.Get_Msgs(GetType()).OnDestroy);
			}
			FDestroyed = true;
		}

		// Runs the routine at once up to its first yield
		public Coroutine StartCoroutine(IEnumerator _routine){
			if (!gameObject.activeInHierarchy){
				Host.Print("error: Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine _c = new Coroutine(this, _routine);
			Host.FRoutines.Add(_c);
			_c.Run();
			return _c;
		}

		public void StopCoroutine(Coroutine _c){
			if (_c != null){
				_c.FDone = true;
			}
		}

		public void StopAllCoroutines(){
			Host.Stop_Routines(this);
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float FSeconds;

		public WaitForSeconds(float _seconds){
			FSeconds = _seconds;
		}
	}

	/// <summary>
	/// Nothing in this stub waits for a fixed step. Ready treats this like yield null, so the
	/// routine resumes on the next frame, while Unity resumes it after the next FixedUpdate, which
	/// need not come once per frame.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour FOwner;
		internal bool FDone = false;
		List<IEnumerator> FStack = new List<IEnumerator>();
		object FWait = null;
		int FFrame = 0;
		double FUntil = 0;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine){
			FOwner = _owner;
			FStack.Add(_routine);
		}

		// Never resumes in the frame it yielded in
		internal bool Ready(){
			if (Time.frameCount <= FFrame){
				return false;
			}
			if (FWait is WaitForSeconds){
				return Host.FTime >= FUntil - 0.00001;
			}
			if (FWait is Coroutine){
				return ((Coroutine)FWait).FDone;
			}
			return true;
		}

		// Steps the innermost routine until it yields something to wait for
		internal void Run(){
			while (!FDone){
				IEnumerator _top = FStack[FStack.Count - 1];
				bool _more;
				try {
					_more = _top.MoveNext();
				} catch (Exception _e){
					Host.Print_Error(_e);
					FDone = true;
					return;
				}
				if (FDone){
					return;
				}
				if (!_more){
					FStack.RemoveAt(FStack.Count - 1);
					FDone = (FStack.Count == 0);
					continue;
				}
				object _y = _top.Current;
				if (_y is IEnumerator){
					FStack.Add((IEnumerator)_y);
					continue;
				}
				FWait = _y;
				FFrame = Time.frameCount;
				if (_y is WaitForSeconds){
					FUntil = Host.FTime + ((WaitForSeconds)_y).FSeconds;
				}
				return;
			}
		}
	}
}
