/*
 * Turns the options menu's object on and off, and finds that object by name the first time
 * Instance is read.
 */
using UnityEngine;

// The options menu panel.
public class TOptions_Plane : MonoBehaviour {
	static TOptions_Plane FInstance = null;

	public static TOptions_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TOptions_Plane>("Options_Plane",true);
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
