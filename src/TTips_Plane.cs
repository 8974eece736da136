/*
 * Turns the tips page's object on and off, and finds that object by name the first time Instance
 * is read.
 */
using UnityEngine;

// The tips page panel.
public class TTips_Plane : MonoBehaviour {
	static TTips_Plane FInstance = null;

	public static TTips_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TTips_Plane>("Tips_Plane",true);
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
