using UnityEngine;
using UnityEngine.UI;

// The text box: texts typed out, the talk, shop and load-game menus and pictures.
// Z finishes a typing text, then dismisses it, and confirms a menu; X picks a menu's last option
// (the load-game menu: -1); Up/Down move a menu's cursor.
public class TText_Plane : MonoBehaviour {
	static TText_Plane FInstance=null;
	Text FText=null;
	float FType_Time=0f;	//typing time left
	int FDisp_Frame=-1;		//keys of the frame a display starts in are not for it
	int FMenu=0;			//0:none 1:talk 2:shop 3:load game
	string[] FMenu_ary=null;
	int FSel=0;

	public static TText_Plane Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TText_Plane>("Text_Plane",true);
			}
			return FInstance;
		}
	}
	public bool Wait_Text_Flag{get;private set;}
	public int Talk_Menu_Ans{get;private set;}
	public int Menu3_Ans{get;private set;}
	public int LoadGame_Menu_Selected{get;private set;}
	public bool Check_Disp_Text_End{
		get{return FType_Time>0f;}
	}
	public bool Wait_Talk_Menu{
		get{return FMenu==1;}
	}
	public bool Wait_Shop_Menu_Flag{
		get{return FMenu==2;}
	}
	public bool Wait_LoadGame_Menu_Flag{
		get{return FMenu==3;}
	}
	public bool Wait_Items_Menu_Flag{
		get{return TItems_Image.Instance.gameObject.activeSelf;}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	void Update(){
		if(FType_Time>0f){
			FType_Time-=Time.deltaTime;
		}
		// While the item list is open the keys are its own.
		if(Time.frameCount==FDisp_Frame||Wait_Items_Menu_Flag){
			return;
		}
		if(FMenu!=0){
			if(Input.GetKeyDown(KeyCode.UpArrow)){
				FSel=(FSel+FMenu_ary.Length-1)%FMenu_ary.Length;
				Disp_Menu_Line();
			}else if(Input.GetKeyDown(KeyCode.DownArrow)){
				FSel=(FSel+1)%FMenu_ary.Length;
				Disp_Menu_Line();
			}else if(Input.GetKeyDown(KeyCode.Z)){
				Close_Menu(FSel);
			}else if(Input.GetKeyDown(KeyCode.X)){
				Close_Menu((FMenu==3)?-1:FMenu_ary.Length-1);
			}
		}else if(Input.GetKeyDown(KeyCode.Z)){
			if(FType_Time>0f){
				FType_Time=0f;
			}else{
				Wait_Text_Flag=false;
			}
		}
	}
	//-----Texts------
	// The plane is shown first, so the text is printed once, whole; _type: typed out
	void Display_Text(string _text,bool _type){
		gameObject.SetActive(true);
		FMenu=0;
		FText.text=_text;
		FType_Time=_type?Mathf.Min(_text.Length*0.02f,1f):0f;
		Wait_Text_Flag=true;
		FDisp_Frame=Time.frameCount;
	}
	public void Display_Event_Text(int _event,int _no,string _a0=null){
		Display_Text(TText_Datas.Format_Text(TText_Datas.Instance.Get_Event_Text(_event,_no),_a0),true);
	}
	// Actor texts belong to the current map.
	public void Display_Actor_Text(int _actor,int _no,string _a0=null){
		Display_Text(TText_Datas.Format_Text(TText_Datas.Instance.Get_Actor_Text(TGameData.Instance.MapNo,_actor,_no),_a0),true);
	}
	public void Display_Info_Text(int _no,string _a0,string _a1=null){
		Display_Text(TText_Datas.Format_Text(TText_Datas.Instance.Get_Info_Text(_no),_a0,_a1),true);
	}
	public void Display_Shop_Text(string _shop,int _no,string _a0=null,string _a1=null){
		Display_Text(TText_Datas.Format_Text(TText_Datas.Instance.Get_Shop_Text(_shop,_no),_a0,_a1),true);
	}
	// A picture is shown through the text; like a text it waits for Z.
	public void Display_Picture(int _no,float _time=0f){
		Display_Text("picture "+_no,false);
	}
	public void Hiden_Picture(){
		Hiden_Text();
	}
	public void Hiden_Text(){
		FText.text="";
		FType_Time=0f;
		Wait_Text_Flag=false;
	}
	// Hiden(true) also gives the controls back.
	public void Hiden(bool _all=false){
		Hiden_Text();
		FMenu=0;
		gameObject.SetActive(false);
		if(_all){
			TControl_Plane.Instance.Show();
		}
	}
	//-----Menus------
	// The options are printed as one line, "> " at the cursor.
	void Display_Menu(int _menu,int _sel,params string[] _ary){
		gameObject.SetActive(true);
		FMenu=_menu;
		FMenu_ary=_ary;
		FSel=_sel;
		FType_Time=0f;
		Wait_Text_Flag=false;
		FDisp_Frame=Time.frameCount;
		Disp_Menu_Line();
	}
	void Disp_Menu_Line(){
		string _line="";
		for(int i=0;i<FMenu_ary.Length;i++){
			_line+=((i>0)?" | ":"")+((i==FSel)?"> ":"")+FMenu_ary[i];
		}
		FText.text=_line;
	}
	// The answer goes to both Talk_Menu_Ans and Menu3_Ans (the maze reads a talk menu's Menu3_Ans).
	void Close_Menu(int _ans){
		if(FMenu==3){
			LoadGame_Menu_Selected=_ans;
		}else{
			Talk_Menu_Ans=_ans;
			Menu3_Ans=_ans;
		}
		FMenu=0;
	}
	public void Display_Talk_Menu(int _sel,string _m0,string _m1,string _m2=null){
		if(_m2==null){
			Display_Menu(1,_sel,_m0,_m1);
		}else{
			Display_Menu(1,_sel,_m0,_m1,_m2);
		}
	}
	// Record and hotel ask yes (0) or no; item and arms shops: buy (0), sell (1), leave (2).
	// _menu is 2 at every call and picks nothing.
	public void Display_Shop_Menu(string _shop,int _no,int _menu,string _a0=null){
		TText_Datas _datas=TText_Datas.Instance;
		Display_Shop_Text(_shop,_no,_a0);
		if(_shop=="Record_Shop"||_shop=="Hotel_Shop"){
			Display_Menu(2,0,_datas.Get_Menu_Text(54),_datas.Get_Menu_Text(55));
		}else{
			Display_Menu(2,0,_datas.Get_Menu_Text(90),_datas.Get_Menu_Text(91),_datas.Get_Menu_Text(92));
		}
	}
	// Slots 0 to 2; LoadGame_Menu_Selected is the slot, -1 when X cancels.
	public void Display_LoadGame_Menu(){
		string _slot=TText_Datas.Instance.Get_Menu_Text(93);
		Display_Menu(3,0,string.Format(_slot,0),string.Format(_slot,1),string.Format(_slot,2));
	}
}
