// Stand-in for the battle system: a fight is decided by one key (Z wins, X loses).
using UnityEngine;

public class TFights_Manger : MonoBehaviour {
	static TFights_Manger FInstance=null;
	bool FFight_Flag=false;
	bool FStory_Flag=false;
	// 0 while the fight runs; 1 won; -1 lost; -2 lost in a story fight the story goes on after.
	public int Win_Status=0;

	public static TFights_Manger Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TFights_Manger>("Fights_Manger",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Show(int _bgNo,int _bgmNo,int _enemy0,int _enemy1,int _enemy2,bool _story,bool _b1,int _i0){
		Debug.Log(string.Format("fight: background {0}, music {1}, enemies {2} {3} {4}",_bgNo,_bgmNo,_enemy0,_enemy1,_enemy2));
		Win_Status=0;
		FStory_Flag=_story;
		FFight_Flag=true;
		TFights_Plane.Instance.Show();
	}
	void Update(){
		if(!FFight_Flag){
			return;
		}
		if(Input.GetKeyDown(KeyCode.Z)){
			Win_Status=1;
		}else if(Input.GetKeyDown(KeyCode.X)){
			Win_Status=FStory_Flag?-2:-1;
		}else{
			return;
		}
		Debug.Log("fight: "+((Win_Status>0)?"won":"lost"));
		Hiden();
	}
	public void Hiden(){
		FFight_Flag=false;
		TFights_Plane.Instance.Hiden();
	}
}
