// Stand-in for the screen shader effects: each effect is printed with its time.
using UnityEngine;

public class TCameraFilter : MonoBehaviour {
	static TCameraFilter FInstance=null;

	public static TCameraFilter Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TCameraFilter>("CameraFilter",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Show_Color_Invert(float _time){
		Show_FX("Color_Invert",_time);
	}
	public void Show_FX_EarthQuake(float _time){
		Show_FX("EarthQuake",_time);
	}
	public void Show_FX_Hypno(float _time){
		Show_FX("Hypno",_time);
	}
	public void Show_Atmosphere_Snow_8bits(float _time){
		Show_FX("Snow_8bits",_time);
	}
	public void Show_Distortion_Wave_Horizontal(float _time){
		Show_FX("Wave_Horizontal",_time);
	}
	// The radial blur that opens and closes a fight.
	public void Show_Blur_Radial_Fast_In(){
		Debug.Log("camera filter: Blur_Radial in");
	}
	public void Show_Blur_Radial_Fast_Out(){
		Debug.Log("camera filter: Blur_Radial out");
	}
	void Show_FX(string _name,float _time){
		Debug.Log(string.Format("camera filter: {0} {1}s",_name,_time));
	}
}
