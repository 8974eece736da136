using UnityEngine;
using UnityEngine.UI;

// The map name banner; it hides itself after 2 s.
public class TMapName : MonoBehaviour {
	static TMapName FInstance = null;
	Text FText = null;
	float FTime = 0f;

	public static TMapName Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMapName>("MapName",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	public void Show(string _name){
		gameObject.SetActive(true);
		FText.text=_name;
		FTime=2f;
	}
	void Update(){
		// The timer starts at 0, so the banner also hides itself on its first frame.
		FTime-=Time.deltaTime;
		if(FTime<=0f){
			gameObject.SetActive(false);
		}
	}
}
