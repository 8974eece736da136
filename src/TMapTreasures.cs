using UnityEngine;

// The map's treasure boxes, built from the map data.
public class TMapTreasures : TMapObjs {
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Treasures){
			Add_Obj("MapTreasure",_data).AddComponent<TMapTreasure>().Id=_data.Id;
		}
	}
}
