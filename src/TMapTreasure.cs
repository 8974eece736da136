using UnityEngine;

// A treasure box on the map.
public class TMapTreasure : MonoBehaviour {
	public int Id=0;
}
