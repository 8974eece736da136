using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The shops' item list: buy lists from the prices, sell lists from what the player holds.
// Up/Down move the cursor (Info_Item: the entry under it), Z picks one that can be had
// (Selected_Item) and closes, X closes with none.
public class TItems_Image : MonoBehaviour {
	static TItems_Image FInstance=null;
	Text FText=null;
	List<TItem_Info_Base> FList=new List<TItem_Info_Base>();
	int FSel=0;

	public static TItems_Image Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TItems_Image>("Items_Image",true);
			}
			return FInstance;
		}
	}
	public TItem_Info_Base Info_Item{get;set;}
	public TItem_Info_Base Selected_Item{get;private set;}

	// The list starts closed.
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
		gameObject.SetActive(false);
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.X)){
			gameObject.SetActive(false);
		}else if(FList.Count==0){
			return;
		}else if(Input.GetKeyDown(KeyCode.UpArrow)){
			Move_Cursor(FSel-1);
		}else if(Input.GetKeyDown(KeyCode.DownArrow)){
			Move_Cursor(FSel+1);
		}else if(Input.GetKeyDown(KeyCode.Z)&&FList[FSel].Can_Have()){
			Selected_Item=FList[FSel];
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// _mode: "Buy_Item", "Sale_Item", "Buy_Arms" or "Sale_Arms". Buy lists hold all with a price,
	/// sell lists the held ones at half the price.
	/// </summary>
	public void Show(string _mode){
		bool _arms=_mode.EndsWith("_Arms");
		bool _buy=_mode.StartsWith("Buy");
		FList.Clear();
		foreach(TText_Datas.TText _t in _arms?TText_Datas.Instance.Arms:TText_Datas.Instance.Items){
			int _cc=_arms?TGameData.Instance.Get_Arms_CC(_t.Id):TGameData.Instance.Get_Item_CC(_t.Id);
			if(_buy?(_t.Gold>0):(_cc>0)){
				TItem_Info_Base _item=New_Item(_mode);
				_item.Id=_t.Id;
				_item.Name=_t.Name;
				_item.Gold=_buy?_t.Gold:(_t.Gold/2);
				FList.Add(_item);
			}
		}
		Selected_Item=null;
		gameObject.SetActive(true);
		string _line="";
		foreach(TItem_Info_Base _item in FList){
			_line+=((_line=="")?"":" | ")+Entry_Text(_item);
		}
		FText.text=_line;
		if(FList.Count>0){
			Move_Cursor(0);
		}
	}
	TItem_Info_Base New_Item(string _mode){
		switch(_mode){
		case "Buy_Item":
			return new TBuy_Item();
		case "Sale_Item":
			return new TSale_Item();
		case "Buy_Arms":
			return new TBuy_Arms();
		default:
			return new TSale_Arms();
		}
	}
	string Entry_Text(TItem_Info_Base _item){
		return _item.Name+" $"+_item.Gold;
	}
	// The cursor wraps round; the entry under it is printed and becomes Info_Item.
	void Move_Cursor(int _sel){
		FSel=(_sel+FList.Count)%FList.Count;
		Info_Item=FList[FSel];
		FText.text="> "+Entry_Text(Info_Item);
	}
}
