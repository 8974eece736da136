using UnityEngine;
using UnityEngine.UI;

// The HP, MP and gold display.
public class TStatus_Plane : MonoBehaviour {
	static TStatus_Plane FInstance = null;
	Text FText = null;
	Vector3 FPosition = Vector3.zero;
	float FShake_Time = 0f;

	public static TStatus_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TStatus_Plane>("Status_Plane",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
		FPosition=transform.localPosition;
	}
	public void Show(){
		gameObject.SetActive(true);
		Update_Text();
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
	// The texts print only while the plane is shown; each update keeps the other two values.
	void Update_Text(){
		FText.text=string.Format("HP {0}/{1}\nMP {2}/{3}\nGold {4}",TGameData.Instance.HP,TGameData.Instance.Max_HP,TGameData.Instance.MP,TGameData.Instance.Max_MP,TGameData.Instance.Gold);
	}
	public void Update_HP(){
		Update_Text();
	}
	public void Update_MP(){
		Update_Text();
	}
	public void Update_Gold(){
		Update_Text();
	}
	public void Show_Shake(float _time){
		FShake_Time=_time;
	}
	void Update(){
		// Shake: left and right on alternate frames, back in place when the time is up.
		if(FShake_Time>0f){
			FShake_Time-=Time.deltaTime;
			Vector3 _vec=new Vector3((Time.frameCount%2==0)?0.05f:-0.05f,0f,0f);
			if(FShake_Time<=0f){
				FShake_Time=0f;
				_vec=Vector3.zero;
			}
			transform.localPosition=FPosition+_vec;
		}
	}
}
