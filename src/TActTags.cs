using UnityEngine;

// The map's act tags, built from the map data.
public class TActTags : TMapObjs {
	public void Builder_Map(int _mapNo){
		Clear_Objs();
		foreach(TMapObj_Data _data in TGameData.Instance.Get_Map_Data(_mapNo).Act_Tags){
			Add_Obj("ActTag",_data).AddComponent<TActTag>().Id=_data.Id;
		}
	}
}
