// Stand-in for the Unity engine: Object (names, Instantiate, Destroy, null test of destroyed objects).
using System;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		string FName = "";
		internal bool FDestroyed = false;

		public virtual string name { get { return FName; } set { FName = value; } }

		// Like Unity, a destroyed object compares equal to null
		public static bool operator ==(Object _a, Object _b){
			bool _a_null = ((object)_a == null) || _a.FDestroyed;
			bool _b_null = ((object)_b == null) || _b.FDestroyed;
			if (_a_null || _b_null){
				return _a_null && _b_null;
			}
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b){ return !(_a == _b); }
		public override bool Equals(object _o){ return ReferenceEquals(this, _o); }
		public override int GetHashCode(){ return base.GetHashCode(); }
		public override string ToString(){ return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T _o) where T : Object {
			return (T)Instantiate((Object)_o);
		}
		public static Object Instantiate(Object _o){
			if (_o is GameObject){
				GameObject _go = Clone_Object((GameObject)_o, null);
				_go.name = _o.name + "(Clone)";
				// The root clone is always made active in this stub, while Unity keeps the
				// source's active state, so cloning an inactive object gives an inactive copy
				// there.
				_go.SetActive(true);
				return _go;
			}
			if (_o is Component){
				Component _src = (Component)_o;
				GameObject _go = (GameObject)Instantiate(_src.gameObject);
				return _go.FComponents[_src.gameObject.FComponents.IndexOf(_src)];
			}
			Object _copy = (Object)_o.MemberwiseClone();
			_copy.name = _o.name + "(Clone)";
			return _copy;
		}

		// Builds the copy inactive so Awake runs once the whole tree is there
		static GameObject Clone_Object(GameObject _src, Transform _parent){
			GameObject _go = new GameObject(_src.name);
			_go.FActive_Self = false;
			if (_parent != null){
				_go.transform.SetParent(_parent);
			}
			_go.transform.localPosition = (_parent == null) ? _src.transform.position : _src.transform.localPosition;
			_go.transform.localScale = _src.transform.localScale;
			foreach (Component _c in _src.FComponents){
				if (_c is Transform){
					continue;
				}
				Component _new = (Component)Activator.CreateInstance(_c.GetType());
				// Only public fields are copied, as shared references. Unity also copies
				// serialized private fields and points references inside the copied tree at the
				// new objects.
				foreach (FieldInfo _f in _c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
					_f.SetValue(_new, _f.GetValue(_c));
				}
				if (_c is Behaviour){
					((Behaviour)_new).FEnabled = ((Behaviour)_c).FEnabled;
				}
				_go.Add_Component(_new);
			}
			foreach (Transform _child in _src.transform.FChildren){
				Clone_Object(_child.gameObject, _go.transform);
			}
			if (_parent != null){
				_go.FActive_Self = _src.activeSelf;
			}
			return _go;
		}

		// Unity destroys at the end of the frame; here it happens at once
		public static void Destroy(Object _o){
			if (((object)_o == null) || _o.FDestroyed){
				return;
			}
			if (_o is GameObject){
				GameObject _go = (GameObject)_o;
				if (_go.FDying){
					return;
				}
				_go.Kill();
				Transform _parent = _go.transform.FParent;
				if ((_parent != null) && !_parent.gameObject.FDying){
					_parent.Remove_Child(_go.transform);
				}
				return;
			}
			// Destroying a Transform does nothing and prints nothing in this stub, while Unity
			// logs an error saying the game object should be destroyed instead.
			if (_o is Transform){
				return;
			}
			if (_o is Component){
				Component _c = (Component)_o;
				if (_c is MonoBehaviour){
					((MonoBehaviour)_c).Kill();
				}
				_c.FDestroyed = true;
				_c.gameObject.FComponents.Remove(_c);
				return;
			}
			_o.FDestroyed = true;
		}
	}
}
