using System;
using UnityEngine;
using UnityEngine.UI;

// A message that closes after its time and then runs its callback.
public class TMessage_Toast : MonoBehaviour {
	static TMessage_Toast FInstance = null;
	Text FText = null;
	float FTime = 0f;
	Action FCallback = null;

	public static TMessage_Toast Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMessage_Toast>("Message_Toast",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
		// Closed until a message comes.
		gameObject.SetActive(false);
	}
	public void Show(string _text,Action _callback,float _time){
		gameObject.SetActive(true);
		FText.text=_text;
		FCallback=_callback;
		FTime=_time;
	}
	void Update(){
		FTime-=Time.deltaTime;
		if(FTime<=0f){
			gameObject.SetActive(false);
			FCallback();
		}
	}
}
