using UnityEngine;

// The map's top layer pieces (drawn over the player), built from the map data.
public class TMapTops : TMapObjs {
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Tops){
			Add_Obj("MapTop",_data);
		}
	}
}
