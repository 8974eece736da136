/*
 * Moves the player, either on a scripted walk toward a target point or by arrow keys. Scripted
 * walks come first: while one runs, Update only moves toward the target, without checking walls or
 * reading input. Key walking needs Control_Flag and an active control panel, and a step is dropped
 * if the cell it ends in is a wall. Init and Die set the flags that start and stop control, and
 * other code reads Position, RpgDir and Wait_MoveTo_End to place the player and wait on it.
 */
using UnityEngine;

// The player: walks with the arrow keys while the controls are shown, and by scripts.
public class TPlayer : MonoBehaviour {
	static TPlayer FInstance=null;
	// Walking speed in units per second.
	const float WALK_SPEED=2.0f;
	public bool Control_Flag=false;
	TActor_Info FActor_Info=null;
	/// <summary>
	/// True from MoveTo_Position until the target is reached; Wait_MoveTo_End reports it.
	/// </summary>
	bool FMoveTo_Flag=false;
	Vector3 FMoveTo_Position=Vector3.zero;
	int FRpgDir=4;

	public static TPlayer Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TPlayer>("Player",true);
			}
			return FInstance;
		}
	}
	public Vector3 Position{
		get{
			return transform.position;
		}
		set{
			transform.position=value;
		}
	}
	// 0 up, 2 right, 4 down, 6 left.
	public int RpgDir{
		get{
			return FRpgDir;
		}
		set{
			FRpgDir=value;
		}
	}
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
		FInstance=this;
		// The talk marker is made once, in Awake.
		FActor_Info=TActor.Create_Actor_Info(gameObject);
	}
	//-------初始:交還控制-------
	// _rpg: the world map look (map 0); the art is blank.
	public void Init(bool _rpg){
		// Init ends any scripted walk and gives back control.
		FMoveTo_Flag=false;
		Control_Flag=true;
		gameObject.SetActive(true);
	}
	public void Die(){
		FMoveTo_Flag=false;
		Control_Flag=false;
		Debug.Log("Player falls");
	}
	//-------換裝-------
	public void Change_Rpg(){
		Debug.Log("player sprite "+TGameData.Instance.Player_SpriteNo);
	}
	//-------走到某處-------
	public void MoveTo_Position(Vector3 _position,int _dir){
		FMoveTo_Position=_position;
		FMoveTo_Flag=true;
		// Facing is set at the start of the walk and is not passed to the control panel.
		FRpgDir=_dir;
	}
	public void MoveTo_Offset(Vector3 _offset,int _dir){
		MoveTo_Position(transform.position+_offset,_dir);
	}
	void Update(){
		if(FMoveTo_Flag){
			transform.position=Vector3.MoveTowards(transform.position,FMoveTo_Position,WALK_SPEED*Time.deltaTime);
			if(transform.position==FMoveTo_Position){
				FMoveTo_Flag=false;
			}
			// A scripted walk returns here, so keys do nothing until it ends.
			return;
		}
		if(!Control_Flag||!TControl_Plane.Instance.gameObject.activeSelf){
			return;
		}
		Vector3 _vec=Vector3.zero;
		int _dir=FRpgDir;
		// Only one key counts at a time, in the order up, right, down, left, so holding up and
		// right together moves up.
		if(Input.GetKey(KeyCode.UpArrow)){
			_vec=Vector3.up;
			_dir=0;
		}else if(Input.GetKey(KeyCode.RightArrow)){
			_vec=Vector3.right;
			_dir=2;
		}else if(Input.GetKey(KeyCode.DownArrow)){
			_vec=Vector3.down;
			_dir=4;
		}else if(Input.GetKey(KeyCode.LeftArrow)){
			_vec=Vector3.left;
			_dir=6;
		}else{
			return;
		}
		// The control panel is told only when the facing changes.
		if(_dir!=FRpgDir){
			FRpgDir=_dir;
			TControl_Plane.Instance.Set_Rpg_Dir(_dir);
		}
		// Only the end point of each step is tested, and a blocked step is dropped whole rather
		// than shortened.
		Vector3 _pos=transform.position+_vec*(WALK_SPEED*Time.deltaTime);
		if(!Check_Wall(_pos)){
			transform.position=_pos;
		}
	}
	// A cell whose collider is on blocks the way.
	bool Check_Wall(Vector3 _pos){
		GameObject[,] _tbl=TMapCells.Instance.MapCell_Tbl;
		if(_tbl==null){
			return false;
		}
		// Rounding maps a point to the cell whose centre is nearest to it.
		int _x=Mathf.RoundToInt(_pos.x/TMapCells.CELL_SIZE);
		int _y=Mathf.RoundToInt(_pos.y/TMapCells.CELL_SIZE);
		// Points outside the cell table never block.
		if((_x<0)||(_y<0)||(_x>=TMapCells.MAP_SIZE)||(_y>=TMapCells.MAP_SIZE)){
			return false;
		}
		return _tbl[_x,_y].GetComponent<BoxCollider2D>().enabled;
	}
}
