using UnityEngine;
using UnityEngine.UI;

// The short line shown after an admin load or save; it hides itself after 1 s.
public class TUsed_Items_Image : MonoBehaviour {
	static TUsed_Items_Image FInstance = null;
	Text FText = null;
	float FTime = 0f;

	public static TUsed_Items_Image Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TUsed_Items_Image>("Used_Items_Image",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	public void Show(string _mode){
		gameObject.SetActive(true);
		// "Admin_LoadSave" is the one mode the game uses; any other shows its own name.
		if(_mode=="Admin_LoadSave"){
			FText.text="Game saved.";
		}else{
			FText.text=_mode;
		}
		FTime=1f;
	}
	void Update(){
		// The timer starts at 0, so the image also hides itself on its first frame.
		FTime-=Time.deltaTime;
		if(FTime<=0f){
			gameObject.SetActive(false);
		}
	}
}
