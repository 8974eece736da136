using UnityEngine;

// One cell of the map grid; SprNo is its sprite number (blank art).
public class TMapCell : MonoBehaviour {
	public int SprNo=0;
}
