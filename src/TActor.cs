using UnityEngine;
using UnityEngine.UI;

// A character on the map: talks, turns, walks by scripts.
public class TActor : MonoBehaviour {
	public enum TMove_Type {
		Idle_Down,
		Idle_Left,
		Idle_Right,
		Idle_Up,
	}
	// Same walking speed as the player.
	const float WALK_SPEED=2.0f;
	public int Id=0;
	public TMove_Type Move_Type=TMove_Type.Idle_Down;
	TActor_Info FActor_Info=null;
	bool FMoveTo_Flag=false;
	Vector3 FMoveTo_Position=Vector3.zero;

	public TActor_Info Actor_Info{
		get{
			return FActor_Info;
		}
	}
	public bool Wait_MoveTo_End{
		get{
			return FMoveTo_Flag;
		}
	}
	void Awake(){
		FActor_Info=Create_Actor_Info(gameObject);
	}
	// The talk marker "<owner>_Info" over a character, hidden until used.
	internal static TActor_Info Create_Actor_Info(GameObject _owner){
		GameObject _go=new GameObject(_owner.name+"_Info");
		_go.transform.SetParent(_owner.transform);
		_go.transform.localPosition=new Vector3(0,0.48f,0);
		_go.SetActive(false);
		_go.AddComponent<Text>();
		return _go.AddComponent<TActor_Info>();
	}
	//-------初始:面向與顯示-------
	// The facing is Move_Type; the art is blank.
	public void Init(){
		FMoveTo_Flag=false;
		gameObject.SetActive(true);
	}
	//-------走一段位移-------
	public void MoveTo(Vector3 _offset){
		FMoveTo_Position=transform.position+_offset;
		FMoveTo_Flag=true;
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
	public void Die(){
		Debug.Log(name+" falls");
		Hiden();
	}
	void Update(){
		if(FMoveTo_Flag){
			transform.position=Vector3.MoveTowards(transform.position,FMoveTo_Position,WALK_SPEED*Time.deltaTime);
			if(transform.position==FMoveTo_Position){
				FMoveTo_Flag=false;
			}
		}
	}
}
