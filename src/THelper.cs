using UnityEngine;

// Shared helpers: sound and music, object lookup by name, screen and ad set-up.
public static class THelper {
	static AudioSource FSound=null;
	static AudioSource FMusic=null;

	public static void Init_Screen_FrameRate(){
		Application.targetFrameRate=60;
	}
	public static void AdMob_Banner_Show(){
		AdMob_Banner.Show();
	}
	//-----依名稱取得元件-----
	public static T Get_Component<T>(string _name,bool _required) where T:Component{
		T _comp=null;
		GameObject _go=GameObject.Find(_name);
		if(_go!=null){
			_comp=_go.GetComponent<T>();
		}
		if(_comp==null&&_required){
			Debug.LogError("missing "+typeof(T).Name+" on "+_name);
		}
		return _comp;
	}
	public static T GetChild_Component<T>(GameObject _parent,string _name,bool _required) where T:Component{
		T _comp=null;
		Transform _child=_parent.transform.Find(_name);
		if(_child!=null){
			_comp=_child.GetComponent<T>();
		}
		if(_comp==null&&_required){
			Debug.LogError("missing "+typeof(T).Name+" on "+_parent.name+"/"+_name);
		}
		return _comp;
	}
	//-----聲音-----
	// Each source sits on an object of its own, made again when it is gone.
	static AudioSource Get_Source(AudioSource _src,string _name){
		if(_src==null){
			_src=new GameObject(_name).AddComponent<AudioSource>();
		}
		return _src;
	}
	public static void PlaySound(AudioClip _clip){
		FSound=Get_Source(FSound,"Sound");
		FSound.PlayOneShot(_clip);
	}
	// The stand-in source has no delayed play, so the music starts at once.
	public static void PlayMusic(string _path,float _volume,float _delay,bool _loop=true){
		FMusic=Get_Source(FMusic,"Music");
		FMusic.clip=Resources.Load<AudioClip>(_path);
		FMusic.volume=_volume;
		FMusic.loop=_loop;
		FMusic.Play();
	}
	public static void StopMusic(){
		if(FMusic!=null){
			FMusic.Stop();
		}
	}
}
