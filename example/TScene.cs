using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's scene would hold, and runs the host's input commands on it.
/// The tests build the same scene through this class.
/// </summary>
public static class TScene {
	// One object a panel, named as its Instance lookup expects (the type name without the T).
	static Type[] Panel_ary={
		typeof(TText_Plane),typeof(TControl_Plane),typeof(TStatus_Plane),typeof(TBlood_Image),typeof(TCircle_Mask),
		typeof(TMap_Contect),typeof(TUsed_Items_Plane),typeof(TOptions_Plane),typeof(TTips_Plane),typeof(TShop_Plane),
		typeof(TFights_Plane),typeof(TFights_Manger),typeof(TGameOver_Image),typeof(TBack_Window),typeof(TBusy_Window),
		typeof(TMessage_Toast),typeof(TMapName),typeof(TSearch_Ptr),typeof(TMoonSunTime_Window),typeof(TItems_Image),
		typeof(TText_Anime_Image),typeof(TUsed_Items_Image),typeof(TCameraFilter),typeof(TCameraFollow),typeof(TPlayer)
	};
	/// <summary>
	/// Filled by Build and read by Print_State to list which panels are active; Build clears it
	/// first, so repeated builds never list an object twice.
	/// </summary>
	static List<GameObject> FPanel_List=new List<GameObject>();

	public static TMap_Manger Build(){
		Host.Reset();
		FPanel_List.Clear();
		// Only the method's name is given here; each loop pass turns it into the generic form for
		// one panel type.
		MethodInfo _add=typeof(GameObject).GetMethod("AddComponent");
		foreach(Type _type in Panel_ary){
			GameObject _obj=new GameObject(_type.Name.Substring(1));
			// The Text goes on first because adding a component runs its Awake at once, and
			// several panels fetch their Text in Awake.
			_obj.AddComponent<Text>();
			_add.MakeGenericMethod(_type).Invoke(_obj,null);
			FPanel_List.Add(_obj);
		}
		// The ring images are children of the manager's object before the component is added.
		GameObject _map=new GameObject("Map_Manger");
		// Four HP rings and four MP rings, numbered 0 to 3.
		for(int i=0;i<4;i++){
			new GameObject("HP_Circle_Image"+i).AddComponent<Image>().transform.SetParent(_map.transform);
			new GameObject("MP_Circle_Image"+i).AddComponent<Image>().transform.SetParent(_map.transform);
		}
		TMap_Manger _manger=_map.AddComponent<TMap_Manger>();
		// Blank placeholder art and sound.
		_manger.FX_Map_prefab_ary=new GameObject[22];
		// Each of the 22 effect slots gets an empty, inactive object, so nothing appears if one is
		// spawned.
		for(int i=0;i<22;i++){
			_manger.FX_Map_prefab_ary[i]=new GameObject("FX"+i);
			_manger.FX_Map_prefab_ary[i].SetActive(false);
		}
		// Every public AudioClip field is loaded from a Resources file named after the field, so
		// CombatStart_AudioClip comes from "se/CombatStart_AudioClip"; Resources.Load gives null
		// when no such file exists.
		foreach(FieldInfo _field in typeof(TMap_Manger).GetFields()){
			if(_field.FieldType==typeof(AudioClip)){
				_field.SetValue(_manger,Resources.Load<AudioClip>("se/"+_field.Name));
			}
		}
		return _manger;
	}

	public static void Run_Command(string _line){
		// Spaces and tabs both separate words, and empty entries are dropped, so a blank or
		// whitespace-only line returns before anything is printed.
		string[] _arg=_line.Split(new char[]{' ','\t'},StringSplitOptions.RemoveEmptyEntries);
		if(_arg.Length==0){
			return;
		}
		Host.Print("> "+_line.Trim());
		switch(_arg[0]){
		case "wait":
			// "wait 1.5" runs the host for 1.5 seconds; numbers always use the invariant culture,
			// so the decimal point is a dot.
			Host.Run(To_Float(_arg[1]));
			break;
		case "press":
			Host.Press(To_Key(_arg[1]));
			// One 1/30 s step follows the press, so the key is seen by exactly one frame of
			// updates.
			Host.Step(1f/30f);
			break;
		case "hold":
			Host.Hold(To_Key(_arg[1]),true);
			// The key is held for the given seconds and then released, so "hold Right 0.5" walks
			// the player for half a second.
			Host.Run(To_Float(_arg[2]));
			Host.Hold(To_Key(_arg[1]),false);
			break;
		case "call":
			Call(_arg);
			break;
		case "state":
			Print_State();
			break;
		default:
			Host.Print("unknown command: "+_arg[0]);
			break;
		}
	}

	static float To_Float(string _s){
		return float.Parse(_s,CultureInfo.InvariantCulture);
	}

	static KeyCode To_Key(string _s){
		KeyCode _key;
		// The parse ignores case. A name that is not a KeyCode is tried again with "Arrow" added,
		// so "up" becomes UpArrow. If both tries fail, the key is left at its default,
		// KeyCode.None.
		if(!Enum.TryParse<KeyCode>(_s,true,out _key)){
			Enum.TryParse<KeyCode>(_s+"Arrow",true,out _key);
		}
		return _key;
	}

	// Calls a public TMap_Manger method as the game's other scripts do; a Vector3 parameter takes three numbers.
	static void Call(string[] _arg){
		// The slot count leaves out the command word and the method name. For example, "call
		// OnRpg_MoveTo 3 2 4" has 3 slots.
		int _cc=_arg.Length-2;
		foreach(MethodInfo _method in typeof(TMap_Manger).GetMethods()){
			ParameterInfo[] _param_ary=_method.GetParameters();
			int _need=0;
			foreach(ParameterInfo _param in _param_ary){
				// A Vector3 parameter uses three slots and any other parameter uses one, so a
				// method taking (Vector3,int) needs 4 numbers.
				_need+=(_param.ParameterType==typeof(Vector3))?3:1;
			}
			// The first method GetMethods lists with this name and this slot count is used, which
			// lets an overload be chosen by how many numbers follow.
			if(_method.Name!=_arg[1]||_need!=_cc){
				continue;
			}
			object[] _value_ary=new object[_param_ary.Length];
			int _n=2;
			for(int i=0;i<_param_ary.Length;i++){
				Type _type=_param_ary[i].ParameterType;
				if(_type==typeof(Vector3)){
					_value_ary[i]=new Vector3(To_Float(_arg[_n]),To_Float(_arg[_n+1]),To_Float(_arg[_n+2]));
					_n+=3;
				}else{
					// Every scalar is read as a float and then converted to the parameter type, so
					// "2" becomes the int 2 for an int parameter.
					_value_ary[i]=Convert.ChangeType(To_Float(_arg[_n]),_type,CultureInfo.InvariantCulture);
					_n++;
				}
			}
			// The method runs on the manager's Instance, the same object that Build created.
			object _ret=_method.Invoke(TMap_Manger.Instance,_value_ary);
			if(_method.ReturnType!=typeof(void)){
				Host.Print("= "+_ret);
			}
			return;
		}
		Host.Print("no such method: "+_arg[1]);
	}

	static void Print_State(){
		TGameData _data=TGameData.Instance;
		// Prints one line of core stats, with the player position taken from TPlayer.
		Host.Print(string.Format("map {0} player {1} HP {2}/{3} MP {4}/{5} Gold {6} Level {7} Exp {8}",
			_data.MapNo,TPlayer.Instance.Position,_data.HP,_data.Max_HP,_data.MP,_data.Max_MP,_data.Gold,_data.Level,_data.Exp));
		Host.Print("items "+Held(_data.Item_CC)+" arms "+Held(_data.Arms_CC));
		string _flags="";
		// Only nonzero event flags are listed, as " index=value", for example "flags 0=-1 14=1".
		for(int i=0;i<_data.Events_Flag.Length;i++){
			if(_data.Events_Flag[i]!=0){
				_flags+=" "+i+"="+_data.Events_Flag[i];
			}
		}
		Host.Print("flags"+_flags);
		string _shown="";
		// Panels are reported by object name, which is the type name without its leading T.
		foreach(GameObject _obj in FPanel_List){
			if(_obj.activeSelf){
				_shown+=" "+_obj.name;
			}
		}
		Host.Print("shown"+_shown);
	}

	/// <summary>
	/// Lists the held entries as "idxcount", so counts {0,3,0,1} give "[1x3 3x1]"; a list with
	/// nothing held gives "[]".
	/// </summary>
	static string Held(int[] _cc_ary){
		string _s="";
		for(int i=0;i<_cc_ary.Length;i++){
			if(_cc_ary[i]>0){
				_s+=i+"x"+_cc_ary[i]+" ";
			}
		}
		return "["+_s.Trim()+"]";
	}
}
