/*
 * Holds the save state and the static game data. The save state is this class's public fields,
 * written to and read from one XML file per slot. The static data is Game_Data.xml from Resources,
 * read once and cached in FData. Instance is the one live save: Load replaces it with a loaded or
 * new game, and code elsewhere reads and changes its fields through the getters and setters. Save
 * first copies the player's position and facing from TPlayer, so a save always stores where the
 * player stands.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The save data (its public fields, written as save<slot>.xml) and the static game data read once
/// from Resources/Game_Data.xml (levels, maps, enemy groups, the new-game start).
/// </summary>
public class TGameData {
	//-----Game_Data.xml-----
	[XmlRoot("Game_Data")]
	public class TData {
		public TStart Start;
		[XmlElement("Level")] public List<TLevel> Levels=new List<TLevel>();
		[XmlElement("Admin_Enemy")] public List<TAdmin_Enemy> Admin_Enemys=new List<TAdmin_Enemy>();
		[XmlElement("Map")] public List<TMap_Data> Maps=new List<TMap_Data>();
	}
	// Where and how a new game starts
	public class TStart {
		[XmlAttribute] public int Map;
		[XmlAttribute] public float X;
		[XmlAttribute] public float Y;
		[XmlAttribute] public int Dir;
		[XmlAttribute] public string Name;
		[XmlAttribute] public int Gold;
		[XmlAttribute] public int Arms;
		[XmlAttribute] public int Armor;
	}
	// Exp needed to reach the level, and its HP and MP
	public class TLevel {
		[XmlAttribute] public int Id;
		[XmlAttribute] public int Exp;
		[XmlAttribute] public int HP;
		[XmlAttribute] public int MP;
	}

	static TGameData FInstance=null;
	/// <summary>
	/// Null until the first lookup; Load_Data fills it and then reuses it.
	/// </summary>
	static TData FData=null;

	//-----存檔資料-----
	public int Slot=0;
	public int MapNo=0;
	public float Player_X=0f;
	public float Player_Y=0f;
	public int Player_Dir=0;
	public int Player_SpriteNo=0;
	public string Player_Name="";
	public int Level=1;
	public int Exp=0;
	public int HP=0;
	public int Max_HP=0;
	public int MP=0;
	public int Max_MP=0;
	public int Adject_MP=0;
	public int Gold=0;
	public int Poisoning=0;
	public int Used_Arms=0;
	public int Used_Armor=0;
	public int Exp_Booster_Day=0;
	// One bit per spouse id
	public int Spouse_Flag=0;
	public bool Admin_Flag=false;
	public bool Get_Item28_Flag=false;
	public bool Map12_Lake_Flag=false;
	public bool Map38_Lake_Flag=false;
	public bool Save_LuFnFn_Flag=false;
	/// <summary>
	/// Flag values in this game use -1 for an event that is waiting and a positive number once it
	/// has played.
	/// </summary>
	public int[] Events_Flag=new int[100];
	public int[] Item_CC=new int[32];
	public int[] Arms_CC=new int[30];
	public bool[] Maps_Flag=new bool[53];
	public bool[] Internal_Forces_Flag=new bool[8];

	public static TGameData Instance{
		get{
			if(FInstance==null){
				FInstance=new TGameData();
			}
			return FInstance;
		}
	}
	static TData Load_Data(){
		if(FData==null){
			TextAsset _asset=Resources.Load<TextAsset>("Game_Data");
			// The root element must be "Game_Data", matching TData's XmlRoot.
			FData=(TData)new XmlSerializer(typeof(TData)).Deserialize(new StringReader(_asset.text));
		}
		return FData;
	}
	static string Save_Path(int _slot){
		// Slot 2, for example, is stored as save2.xml in the platform's persistent data folder.
		return Path.Combine(Application.persistentDataPath,"save"+_slot+".xml");
	}
	//-----讀取:目前的存檔-----
	public void Load(){
		Load(Slot);
	}
	//-----讀取:沒有存檔時開新遊戲-----
	public void Load(int _slot){
		TGameData _data;
		if(File.Exists(Save_Path(_slot))){
			using(StreamReader _reader=new StreamReader(Save_Path(_slot))){
				_data=(TGameData)new XmlSerializer(typeof(TGameData)).Deserialize(_reader);
			}
		}else{
			_data=New_Game();
		}
		// The slot is set after loading, so it always matches the file that was read, whatever the
		// file stored.
		_data.Slot=_slot;
		// The loaded data takes the place of this instance
		FInstance=_data;
	}
	static TGameData New_Game(){
		TStart _start=Load_Data().Start;
		TGameData _data=new TGameData();
		_data.MapNo=_start.Map;
		_data.Player_X=_start.X;
		_data.Player_Y=_start.Y;
		_data.Player_Dir=_start.Dir;
		_data.Player_Name=_start.Name;
		_data.Gold=_start.Gold;
		_data.Level=1;
		_data.Max_HP=_data.Get_Level_HP(1);
		_data.HP=_data.Max_HP;
		_data.Max_MP=_data.Get_Level_MP(1);
		_data.MP=_data.Max_MP;
		// The opening event waits on flag 0
		_data.Events_Flag[0]=-1;
		// Arms and armor share the Arms_CC table, so both start with a count of 1 and are marked
		// as equipped.
		_data.Arms_CC[_start.Arms]=1;
		_data.Arms_CC[_start.Armor]=1;
		_data.Used_Arms=_start.Arms;
		_data.Used_Armor=_start.Armor;
		return _data;
	}
	//-----保存:先記下玩家位置與方向-----
	public void Save(int _slot){
		// Position and facing come from the live player; the X and Y loaded earlier are not used.
		Player_X=TPlayer.Instance.Position.x;
		Player_Y=TPlayer.Instance.Position.y;
		Player_Dir=TPlayer.Instance.RpgDir;
		using(StreamWriter _writer=new StreamWriter(Save_Path(_slot))){
			new XmlSerializer(typeof(TGameData)).Serialize(_writer,this);
		}
	}
	//-----靜態資料-----
	public TMap_Data Get_Map_Data(int _mapNo){
		foreach(TMap_Data _map in Load_Data().Maps){
			if(_map.Id==_mapNo){
				return _map;
			}
		}
		return null;
	}
	public TAdmin_Enemy Get_Admin_Enemys(int _id){
		foreach(TAdmin_Enemy _enemy in Load_Data().Admin_Enemys){
			if(_enemy.Id==_id){
				return _enemy;
			}
		}
		return null;
	}
	// The level rows are levels 1 to 99 in order
	public int Get_Level_Exp(int _level){
		// Level 1 reads row 0, so a level above the number of rows runs past the end of the list.
		return Load_Data().Levels[_level-1].Exp;
	}
	public int Get_Level_HP(int _level){
		return Load_Data().Levels[_level-1].HP;
	}
	public int Get_Level_MP(int _level){
		return Load_Data().Levels[_level-1].MP;
	}
	public int Get_Hotel_Gold(){
		// Level 5, for example, pays 50 gold.
		return Level*10;
	}
	//-----旗標-----
	public int Get_Events_Flag(int _id){
		return Events_Flag[_id];
	}
	public void Set_Events_Flag(int _id,int _value){
		Events_Flag[_id]=_value;
	}
	public void Set_Maps_Flag(int _mapNo,bool _value){
		Maps_Flag[_mapNo]=_value;
	}
	public void Set_Internal_Forces_Flag(int _id,bool _value){
		Internal_Forces_Flag[_id]=_value;
	}
	public bool Is_Spouse(int _id){
		// Id 3 tests bit 8 (1<<3); ids 0 to 31 fit in the int.
		return (Spouse_Flag&(1<<_id))!=0;
	}
	public void Add_Spouse_Flag(int _id){
		Spouse_Flag|=1<<_id;
	}
	//-----道具-----
	public int Get_Item_CC(int _id){
		return Item_CC[_id];
	}
	public void Set_Item_CC(int _id,int _cc){
		Item_CC[_id]=_cc;
	}
	public void Add_Item_CC(int _id,int _cc){
		Item_CC[_id]+=_cc;
	}
	/// <summary>
	/// True as soon as one item count is positive.
	/// </summary>
	public bool Is_Have_Item(){
		foreach(int _cc in Item_CC){
			if(_cc>0){
				return true;
			}
		}
		return false;
	}
	//-----裝備-----
	public int Get_Arms_CC(int _id){
		return Arms_CC[_id];
	}
	public void Set_Arms_CC(int _id,int _cc){
		Arms_CC[_id]=_cc;
	}
	public void Add_Arms_CC(int _id,int _cc){
		Arms_CC[_id]+=_cc;
	}
	public bool Is_Have_Arms(){
		foreach(int _cc in Arms_CC){
			if(_cc>0){
				return true;
			}
		}
		return false;
	}
}
