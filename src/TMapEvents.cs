using UnityEngine;
using System.Collections.Generic;

// The map's events, built from the map data.
public class TMapEvents : TMapObjs {
	static TMapEvents FInstance=null;
	public List<TMapEvent> MapEvent_List=new List<TMapEvent>();

	public static TMapEvents Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMapEvents>("MapEvents",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		MapEvent_List.Clear();
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Events){
			// Map 0's slab and chest are left out once done.
			if(_mapNo==0&&((_data.Id==1&&TGameData.Instance.Get_Events_Flag(22)>0)||(_data.Id==2&&TGameData.Instance.Get_Item28_Flag))){
				continue;
			}
			TMapEvent _mapevent=Add_Obj("MapEvent",_data).AddComponent<TMapEvent>();
			_mapevent.Id=_data.Id;
			_mapevent.Type=_data.Type;
			MapEvent_List.Add(_mapevent);
		}
	}
}
