// Stand-in for the Unity engine: GameObject (registry, components, activation, Find).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object {
		internal List<Component> FComponents = new List<Component>();
		internal bool FActive_Self = true;
		internal bool FDying = false;
		internal LinkedListNode<GameObject> FNode;
		Transform FTransform;

		public GameObject() : this("New Game Object"){
		}
		public GameObject(string _name){
			name = _name;
			FTransform = new Transform();
			Add_Component(FTransform);
			FNode = Host.FObjects.AddLast(this);
		}

		public Transform transform { get { return FTransform; } }
		public bool activeSelf { get { return FActive_Self; } }
		public bool activeInHierarchy {
			get { return FActive_Self && ((FTransform.FParent == null) || FTransform.FParent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool _value){
			if (FActive_Self == _value){
				return;
			}
			FActive_Self = _value;
			Transform _parent = FTransform.FParent;
			if ((_parent == null) || _parent.gameObject.activeInHierarchy){
				Refresh(true);
			}
		}

		// Brings the messages of this tree up to date with its active state
		internal void Refresh(bool _parent_active){
			bool _active = _parent_active && FActive_Self;
			Component[] _ary = FComponents.ToArray();
			foreach (Component _c in _ary){
				if (_c is MonoBehaviour){
					((MonoBehaviour)_c).Refresh(_active);
				}
			}
			Transform[] _children = FTransform.FChildren.ToArray();
			foreach (Transform _child in _children){
				_child.gameObject.Refresh(_active);
			}
		}

		internal void Add_Component(Component _c){
			_c.FGameObject = this;
			FComponents.Add(_c);
			if (_c is MonoBehaviour){
				((MonoBehaviour)_c).Refresh(activeInHierarchy);
			}
		}

		public T AddComponent<T>() where T : Component, new(){
			T _c = new T();
			Add_Component(_c);
			return _c;
		}

		public T GetComponent<T>(){
			foreach (Component _c in FComponents){
				if (_c is T){
					return (T)(object)_c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>(){
			List<T> _list = new List<T>();
			Collect(_list, false);
			return _list.ToArray();
		}

		// Self and all children, inactive ones too
		public T[] GetComponentsInChildren<T>(){
			// This collects from inactive objects as well, unlike Unity, whose parameterless
			// GetComponentsInChildren skips components on inactive objects.
			List<T> _list = new List<T>();
			Collect(_list, true);
			return _list.ToArray();
		}

		void Collect<T>(List<T> _list, bool _deep){
			foreach (Component _c in FComponents){
				if (_c is T){
					_list.Add((T)(object)_c);
				}
			}
			if (_deep){
				foreach (Transform _child in FTransform.FChildren){
					_child.gameObject.Collect(_list, true);
				}
			}
		}

		// First object with this name that is active in the hierarchy
		public static GameObject Find(string _name){
			// This matches the whole name only, while Unity also reads a name containing / as a
			// path through the hierarchy.
			foreach (GameObject _go in Host.FObjects){
				if ((_go.name == _name) && _go.activeInHierarchy){
					return _go;
				}
			}
			return null;
		}

		// Destroys this tree: OnDisable, coroutines stopped, OnDestroy, out of the registry
		internal void Kill(){
			if (FDying){
				return;
			}
			FDying = true;
			Component[] _ary = FComponents.ToArray();
			foreach (Component _c in _ary){
				if (_c is MonoBehaviour){
					((MonoBehaviour)_c).Kill();
				}
				_c.FDestroyed = true;
			}
			Transform[] _children = FTransform.FChildren.ToArray();
			foreach (Transform _child in _children){
				_child.gameObject.Kill();
			}
			Host.FObjects.Remove(FNode);
			FDestroyed = true;
		}
	}
}
