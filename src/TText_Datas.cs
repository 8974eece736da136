using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// The game's texts from Resources/Texts.xml: menu texts, item/arms/moves names (items and arms with
// their price), shop, info, actor and event texts.
[XmlRoot("Texts")]
public class TText_Datas {
	// One text of the file; each kind uses the attributes it needs
	public class TText {
		[XmlAttribute] public int Map;
		[XmlAttribute] public int Id;
		[XmlAttribute] public int No;
		[XmlAttribute] public string Shop;
		[XmlAttribute] public string Name;
		[XmlAttribute] public int Gold;
		[XmlAttribute] public string Text;
	}

	static TText_Datas FInstance=null;
	[XmlElement("Menu")] public List<TText> Menus;
	[XmlElement("Item")] public List<TText> Items;
	[XmlElement("Arms")] public List<TText> Arms;
	[XmlElement("Moves")] public List<TText> Moves;
	[XmlElement("Shop")] public List<TText> Shops;
	[XmlElement("Info")] public List<TText> Infos;
	[XmlElement("Actor")] public List<TText> Actors;
	[XmlElement("Event")] public List<TText> Events;

	public static TText_Datas Instance{
		get{
			if(FInstance==null){
				TextAsset _asset=Resources.Load<TextAsset>("Texts");
				FInstance=(TText_Datas)new XmlSerializer(typeof(TText_Datas)).Deserialize(new StringReader(_asset.text));
			}
			return FInstance;
		}
	}
	//-----Lookup------
	static string Find(List<TText> _list,int _map,int _id,int _no,string _shop){
		foreach(TText _t in _list){
			if(_t.Map==_map&&_t.Id==_id&&_t.No==_no&&_t.Shop==_shop){
				return _t.Text??_t.Name;
			}
		}
		return "";
	}
	public string Get_Menu_Text(int _id){
		return Find(Menus,0,_id,0,null);
	}
	public string Get_Item_Name(int _id){
		return Find(Items,0,_id,0,null);
	}
	public string Get_Arms_Name(int _id){
		return Find(Arms,0,_id,0,null);
	}
	public string Get_Moves_Name(int _id){
		return Find(Moves,0,_id,0,null);
	}
	public string Get_Shop_Text(string _shop,int _no){
		return Find(Shops,0,0,_no,_shop);
	}
	public string Get_Info_Text(int _no){
		return Find(Infos,0,0,_no,null);
	}
	public string Get_Actor_Text(int _map,int _actor,int _no){
		return Find(Actors,_map,_actor,_no,null);
	}
	public string Get_Event_Text(int _event,int _no){
		return Find(Events,0,_event,_no,null);
	}
	//-----Format------
	/// <summary>
	/// {0},{1} take the arguments in order, # the last one given; [b], [n] and [br] break the line.
	/// A null argument counts as not given.
	/// </summary>
	public static string Format_Text(string _text,params string[] _args){
		string _last="";
		foreach(string _a in _args){
			if(_a!=null){
				_last=_a;
			}
		}
		_text=_text.Replace("#",_last);
		for(int i=0;i<_args.Length;i++){
			if(_args[i]!=null){
				_text=_text.Replace("{"+i+"}",_args[i]);
			}
		}
		return _text.Replace("[br]","\n").Replace("[b]","\n").Replace("[n]","\n");
	}
}
