/*
 * Shows a "GAME OVER" text by turning its object on, and hides it by turning the object off.
 */
using UnityEngine;
using UnityEngine.UI;

// The game over picture.
public class TGameOver_Image : MonoBehaviour {
	static TGameOver_Image FInstance = null;
	Text FText = null;

	public static TGameOver_Image Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TGameOver_Image>("GameOver_Image",true);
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
		FText.text="GAME OVER";
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
}
