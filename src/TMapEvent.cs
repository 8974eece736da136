using UnityEngine;

// A spot on the map the player can search (TMapEvent.Id); Type picks its look.
public class TMapEvent : MonoBehaviour {
	public int Id=0;
	public int Type=0;

	//-------依Type換圖-------
	public void Init(){
		Debug.Log(name+" shows look "+Type);
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
}
