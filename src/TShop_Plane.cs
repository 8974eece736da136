/*
 * Turns the shop menu's object on and off, and finds that object by name the first time Instance
 * is read.
 */
using UnityEngine;

// The shop menu panel.
public class TShop_Plane : MonoBehaviour {
	static TShop_Plane FInstance = null;

	public static TShop_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TShop_Plane>("Shop_Plane",true);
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
