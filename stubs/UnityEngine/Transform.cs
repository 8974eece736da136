// Stand-in for the Unity engine: Transform (tree, positions without rotation or scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component {
		internal Transform FParent = null;
		internal List<Transform> FChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		// World position = parent position + local position
		public Vector3 position {
			get { return (FParent == null) ? localPosition : FParent.position + localPosition; }
			set { localPosition = (FParent == null) ? value : value - FParent.position; }
		}

		public Transform parent { get { return FParent; } set { SetParent(value); } }

		// Keeps the world position, as Unity does
		public void SetParent(Transform _p){
			if (_p == FParent){
				return;
			}
			bool _was_active = gameObject.activeInHierarchy;
			Vector3 _pos = position;
			if (FParent != null){
				FParent.Remove_Child(this);
			}
			FParent = _p;
			if (_p != null){
				_p.FChildren.Add(this);
			}
			position = _pos;
			if (gameObject.activeInHierarchy != _was_active){
				gameObject.Refresh((_p == null) || _p.gameObject.activeInHierarchy);
			}
		}

		// Looks at the first child, then from the end (fast for both destroy orders)
		internal void Remove_Child(Transform _child){
			int _i = FChildren.Count - 1;
			if ((_i >= 0) && ReferenceEquals(FChildren[0], _child)){
				_i = 0;
			}
			while ((_i >= 0) && !ReferenceEquals(FChildren[_i], _child)){
				_i--;
			}
			if (_i >= 0){
				FChildren.RemoveAt(_i);
			}
		}

		// Direct child by name, inactive ones too
		public Transform Find(string _name){
			foreach (Transform _child in FChildren){
				if (_child.name == _name){
					return _child;
				}
			}
			return null;
		}

		public int childCount { get { return FChildren.Count; } }

		public Transform GetChild(int _i){
			return FChildren[_i];
		}
	}
}
