// Stand-in for the Unity engine: UnityEngine.UI Graphic, Image and Text (texts are printed).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
	}

	public class Text : Graphic {
		string FText = "";

		// A non-empty text on an active object is printed as "<object name>: <text>"
		public string text {
			get { return FText; }
			set {
				FText = value;
				if (!string.IsNullOrEmpty(value) && gameObject.activeInHierarchy){
					Host.Print(gameObject.name + ": " + value.Replace("\n", " / "));
				}
			}
		}
	}
}
