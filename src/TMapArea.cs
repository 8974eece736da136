using UnityEngine;

// A rectangle on the map (centre = position, W x H) that starts a scene when the player walks in.
public class TMapArea : MonoBehaviour {
	public int Id=0;
	public int Type=0;
	public float W=0f;
	public float H=0f;
	bool FIn_Flag=false;

	void Update(){
		// Only watched while the controls are shown; enter and exit fire once per change.
		if(TControl_Plane.Instance.gameObject.activeSelf){
			bool _in=Check_In(TPlayer.Instance.Position);
			if(_in!=FIn_Flag){
				FIn_Flag=_in;
				if(_in){
					TMap_Manger.Instance.OnMapArea_Enter(this);
				}else{
					TMap_Manger.Instance.OnMapArea_Exit(this);
				}
			}
		}
	}
	public bool Check_In(Vector3 _pos){
		Vector3 _center=transform.position;
		return (Mathf.Abs(_pos.x-_center.x)<=W/2)&&(Mathf.Abs(_pos.y-_center.y)<=H/2);
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
}
