/*
 * Keeps the camera at its target's position every frame. Init snaps the camera there at once,
 * which is needed after the target has moved, for example after a map rebuild.
 */
using UnityEngine;

// The camera: follows its target.
public class TCameraFollow : MonoBehaviour {
	static TCameraFollow FInstance=null;
	/// <summary>
	/// Write-only through Target; while it is null, the camera stays where it is.
	/// </summary>
	GameObject FTarget=null;

	public static TCameraFollow Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TCameraFollow>("CameraFollow",true);
			}
			return FInstance;
		}
	}
	public GameObject Target{
		set{
			FTarget=value;
		}
	}
	void Awake(){
		FInstance=this;
	}
	//-------鎖定目標-------
	public void Init(){
		if(FTarget!=null){
			transform.position=FTarget.transform.position;
		}
	}
	void Update(){
		if(FTarget!=null){
			transform.position=FTarget.transform.position;
		}
	}
}
