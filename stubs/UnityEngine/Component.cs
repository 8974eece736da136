// Stand-in for the Unity engine: Component, Behaviour, Renderer, SpriteRenderer, colliders.
namespace UnityEngine
{
	public class Component : Object {
		internal GameObject FGameObject;

		public GameObject gameObject { get { return FGameObject; } }
		public Transform transform { get { return FGameObject.transform; } }
		public override string name { get { return FGameObject.name; } set { FGameObject.name = value; } }

		public T GetComponent<T>(){ return FGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>(){ return FGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(){ return FGameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		internal bool FEnabled = true;

		public bool enabled {
			get { return FEnabled; }
			set {
				FEnabled = value;
				if (this is MonoBehaviour){
					((MonoBehaviour)this).Refresh(gameObject.activeInHierarchy);
				}
			}
		}
	}

	public class Renderer : Component {
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	/// <summary>
	/// These colliders hold no shape and take part in no collision in this stub, unlike Unity's,
	/// which run 2D physics.
	/// </summary>
	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}
}
