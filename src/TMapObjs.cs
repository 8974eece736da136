using UnityEngine;

// Base of the map object containers: each rebuild makes one child per data entry.
public class TMapObjs : MonoBehaviour {
	// The old map's objects go first.
	protected void Clear_Objs(){
		for(int i=transform.childCount-1;i>=0;i--){
			Destroy(transform.GetChild(i).gameObject);
		}
	}
	// A child named "<name><id>" placed at the entry's position.
	protected GameObject Add_Obj(string _name,TMapObj_Data _data){
		GameObject _go=new GameObject(_name+_data.Id);
		_go.transform.SetParent(transform);
		_go.transform.position=new Vector3(_data.X,_data.Y,0);
		return _go;
	}
}
