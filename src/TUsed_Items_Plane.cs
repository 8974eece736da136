/*
 * A single panel instance. Awake records it, and Instance fetches it once through THelper if asked
 * before that; Show and Hiden only switch its object on or off.
 */
using UnityEngine;

// The item and moves menu panel.
public class TUsed_Items_Plane : MonoBehaviour {
	static TUsed_Items_Plane FInstance = null;

	public static TUsed_Items_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TUsed_Items_Plane>("Used_Items_Plane",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Show(){
		gameObject.SetActive(true);
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
}
