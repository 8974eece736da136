/*
 * Shows a "Connecting..." text by turning its object on, and hides it by turning the object off.
 */
using UnityEngine;
using UnityEngine.UI;

// The busy window shown while the game connects.
public class TBusy_Window : MonoBehaviour {
	static TBusy_Window FInstance = null;
	Text FText = null;

	public static TBusy_Window Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TBusy_Window>("Busy_Window",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	public void Show(){
		gameObject.SetActive(true);
		FText.text="Connecting...";
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
}
