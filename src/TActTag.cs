using UnityEngine;

// A marker on the map that scripts act on.
public class TActTag : MonoBehaviour {
	public int Id=0;
}
