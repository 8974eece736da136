// Stand-in for the moon, sun and time puzzle window: Z solves it, X fails it.
using UnityEngine;

public class TMoonSunTime_Window : MonoBehaviour {
	static TMoonSunTime_Window FInstance=null;
	int FShow_Frame=-1;
	// 1 solved, -1 failed, 0 not yet.
	public int Input_Status=0;

	public static TMoonSunTime_Window Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMoonSunTime_Window>("MoonSunTime_Window",true);
			}
			return FInstance;
		}
	}
	// Closed until shown.
	void Awake(){
		FInstance=this;
		gameObject.SetActive(false);
	}
	public void Show(){
		Input_Status=0;
		FShow_Frame=Time.frameCount;
		gameObject.SetActive(true);
		Debug.Log("moon sun time puzzle");
	}
	void Update(){
		if(Time.frameCount==FShow_Frame){
			return;
		}
		if(Input.GetKeyDown(KeyCode.Z)){
			Input_Status=1;
		}else if(Input.GetKeyDown(KeyCode.X)){
			Input_Status=-1;
		}else{
			return;
		}
		Debug.Log("moon sun time puzzle: "+((Input_Status>0)?"solved":"failed"));
		gameObject.SetActive(false);
	}
}
