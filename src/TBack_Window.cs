using UnityEngine;
using UnityEngine.UI;

// The back key's window: Z leaves the game, X closes the window.
public class TBack_Window : MonoBehaviour {
	static TBack_Window FInstance = null;
	Text FText = null;

	public static TBack_Window Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TBack_Window>("Back_Window",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
		// Closed until the back key opens it, so Z does not quit before that.
		gameObject.SetActive(false);
	}
	public void Show(){
		gameObject.SetActive(true);
		FText.text="Leave the game? Z yes / X no";
	}
	void Hiden(){
		gameObject.SetActive(false);
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Z)){
			Application.Quit();
		}else if(Input.GetKeyDown(KeyCode.X)){
			Hiden();
		}
	}
}
