/*
 * Shows a red "(poisoned)" text over the screen and removes it, either at once or with a
 * half-second fade. Hiden(true) only sets a fade timer; Update then lowers the alpha each frame
 * and deactivates the object when the timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;

// The poison overlay.
public class TBlood_Image : MonoBehaviour {
	static TBlood_Image FInstance = null;
	Text FText = null;
	float FFade_Time = 0f;

	public static TBlood_Image Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TBlood_Image>("Blood_Image",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	public void Show(){
		// Clearing the timer stops a running fade, so showing the overlay during a fade-out keeps
		// it visible.
		FFade_Time=0f;
		gameObject.SetActive(true);
		FText.color=Color.red;
		FText.text="(poisoned)";
	}
	public void Hiden(){
		Hiden(true);
	}
	// _fade: fade out over 0.5 s, else hide at once.
	public void Hiden(bool _fade){
		if(_fade&&gameObject.activeSelf){
			FFade_Time=0.5f;
		}else{
			gameObject.SetActive(false);
		}
	}
	void Update(){
		if(FFade_Time>0f){
			FFade_Time-=Time.deltaTime;
			Color _color=FText.color;
			// Alpha follows the time left, so 0.25 s left gives an alpha of 0.5.
			_color.a=FFade_Time/0.5f;
			FText.color=_color;
			if(FFade_Time<=0f){
				FFade_Time=0f;
				gameObject.SetActive(false);
			}
		}
	}
}
