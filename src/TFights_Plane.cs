/*
 * Turns the fight screen's object on and off, and finds that object by name the first time
 * Instance is read.
 */
using UnityEngine;

// The fight screen panel.
public class TFights_Plane : MonoBehaviour {
	static TFights_Plane FInstance = null;

	public static TFights_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TFights_Plane>("Fights_Plane",true);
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
