using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// The circle mask: covers the screen around a point and uncovers it.
public class TCircle_Mask : MonoBehaviour {
	static TCircle_Mask FInstance = null;
	Text FText = null;

	public static TCircle_Mask Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TCircle_Mask>("Circle_Mask",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	// Covers the screen at once.
	public void Mask(){
		StopAllCoroutines();
		gameObject.SetActive(true);
		FText.text="covered";
	}
	// Covers the screen, closing on _center within _time.
	public void FaderIn(Vector3 _center,float _time){
		StopAllCoroutines();
		gameObject.SetActive(true);
		FText.text="fade in";
	}
	// Uncovers the screen from _center within _time; _map_on then hides the mask and gives the map's
	// controls and status back.
	public void FaderOut(Vector3 _center,float _time,bool _map_on){
		StopAllCoroutines();
		gameObject.SetActive(true);
		FText.text="fade out";
		if(_map_on){
			StartCoroutine(OnCoroutine_Map_On(_time));
		}
	}
	IEnumerator OnCoroutine_Map_On(float _time){
		yield return new WaitForSeconds(_time);
		gameObject.SetActive(false);
		TControl_Plane.Instance.Show();
		TStatus_Plane.Instance.Show();
	}
}
