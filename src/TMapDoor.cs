using UnityEngine;

// A door on the map; an open door is gone.
public class TMapDoor : MonoBehaviour {
	public int Id=0;

	public void Open(){
		Debug.Log(name+" opens");
		gameObject.SetActive(false);
	}
}
