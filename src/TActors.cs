/*
 * Rebuilds the current map's actors from its data and looks them up by id. Builder_Map clears the
 * old objects, then creates one TActor per entry and sets its id and idle facing before calling
 * Init. Other code then finds actors through Actor_List or Get_Actor.
 */
using UnityEngine;
using System.Collections.Generic;

// The map's actors, built from the map data.
public class TActors : TMapObjs {
	/// <summary>
	/// Set by Awake; until then the getter finds the object named "Actors".
	/// </summary>
	static TActors FInstance=null;
	public List<TActor> Actor_List=new List<TActor>();

	public static TActors Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TActors>("Actors",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		Actor_List.Clear();
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Actors){
			TActor _actor=Add_Obj("Actor",_data).AddComponent<TActor>();
			_actor.Id=_data.Id;
			// Dir: 0 up, 2 right, 4 down, 6 left.
			switch(_data.Dir){
			case 0:
				_actor.Move_Type=TActor.TMove_Type.Idle_Up;
				break;
			case 2:
				_actor.Move_Type=TActor.TMove_Type.Idle_Right;
				break;
			case 6:
				_actor.Move_Type=TActor.TMove_Type.Idle_Left;
				break;
			}
			// Init runs only after Id and Move_Type are set.
			_actor.Init();
			Actor_List.Add(_actor);
		}
	}
	/// <summary>
	/// Returns the first actor with that id, or null when the current map has none.
	/// </summary>
	public TActor Get_Actor(int _id){
		foreach(TActor _actor in Actor_List){
			if(_actor.Id==_id){
				return _actor;
			}
		}
		return null;
	}
}
