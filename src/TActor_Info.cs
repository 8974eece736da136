using UnityEngine;
using UnityEngine.UI;

// The talk marker over a character ("<owner>_Info").
public class TActor_Info : MonoBehaviour {
	public void Display_Talk_Info(){
		Display_Info("...");
	}
	public void Display_Exclamation_Info(){
		Display_Info("!");
	}
	public void Display_Question_Info(){
		Display_Info("?");
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
	// Shown first, so the text is seen.
	void Display_Info(string _text){
		gameObject.SetActive(true);
		GetComponent<Text>().text=_text;
	}
}
