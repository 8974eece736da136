using UnityEngine;

// The on-screen controls: the d-pad (arrow keys), the A button (Z) and the map icon.
public class TControl_Plane : MonoBehaviour {
	static TControl_Plane FInstance=null;
	int FShow_Frame=-1;
	int FRpg_Dir=4;
	bool FMap_Icon_Flag=true;

	public static TControl_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TControl_Plane>("Control_Plane",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	// The Z that gave the controls back must not also press A.
	void OnEnable(){
		FShow_Frame=Time.frameCount;
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Z)&&(Time.frameCount!=FShow_Frame)){
			TMap_Manger.Instance.OnRpg_A_Button();
		}
	}
	public void Show(){
		gameObject.SetActive(true);
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
	//-------地圖圖示關閉(世界地圖)-------
	public void Map_Icon_Off(){
		FMap_Icon_Flag=false;
	}
	//-------方向鍵顯示-------
	public void Set_Rpg_Dir(int _dir){
		FRpg_Dir=_dir;
	}
	public void Show_Shake(float _time){
		Debug.Log("controls shake "+_time+"s");
	}
}
