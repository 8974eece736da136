/*
 * Rebuilds the current map's doors from its data and finds a door by id. The list is cleared along
 * with the old objects, so Get_Door only ever sees doors on the current map.
 */
using UnityEngine;
using System.Collections.Generic;

// The map's doors, built from the map data.
public class TMapDoors : TMapObjs {
	static TMapDoors FInstance=null;
	public List<TMapDoor> MapDoor_List=new List<TMapDoor>();

	public static TMapDoors Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMapDoors>("MapDoors",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		MapDoor_List.Clear();
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Doors){
			TMapDoor _door=Add_Obj("Door",_data).AddComponent<TMapDoor>();
			_door.Id=_data.Id;
			MapDoor_List.Add(_door);
		}
	}
	/// <summary>
	/// Returns the first door with that id, or null when there is none.
	/// </summary>
	public TMapDoor Get_Door(int _id){
		foreach(TMapDoor _door in MapDoor_List){
			if(_door.Id==_id){
				return _door;
			}
		}
		return null;
	}
}
