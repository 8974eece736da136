/*
 * Rebuilds the current map's areas from its data and answers whether the player stands inside any
 * active area of a given type. Each area keeps its id, type and size, and TMapArea's own Check_In
 * does the position test.
 */
using UnityEngine;
using System.Collections.Generic;

// The map's areas, built from the map data.
public class TMapAreas : TMapObjs {
	static TMapAreas FInstance=null;
	public List<TMapArea> MapArea_List=new List<TMapArea>();

	public static TMapAreas Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMapAreas>("MapAreas",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		MapArea_List.Clear();
		// Each area copies its type and its W×H size from the map entry.
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Areas){
			TMapArea _area=Add_Obj("MapArea",_data).AddComponent<TMapArea>();
			_area.Id=_data.Id;
			_area.Type=_data.Type;
			_area.W=_data.W;
			_area.H=_data.H;
			MapArea_List.Add(_area);
		}
	}
	//-------玩家是否在此類區域內-------
	public bool Check_In_Type(int _type){
		foreach(TMapArea _area in MapArea_List){
			// Inactive areas are skipped, so turning an area off stops it from counting.
			if(_area.gameObject.activeSelf&&(_area.Type==_type)&&_area.Check_In(TPlayer.Instance.Position)){
				return true;
			}
		}
		return false;
	}
}
