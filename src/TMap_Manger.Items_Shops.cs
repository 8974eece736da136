/*
 * Handles item-triggered teleports, the save-point, inn, item and equipment shop dialogues,
 * loading and saving, map effects and item use in the field. Public entry points start coroutines.
 * These drive TText_Plane menus by polling its wait flags once per frame, change TGameData, then
 * refresh TStatus_Plane. Teleport items turn a map number into a tag id of map 0 and hand it to
 * OnCoroutine_MoveTo after fading out the map content. Effects are prefabs from FX_Map_prefab_ary
 * that are made self-destructing and moved to the FX sorting layer.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class TMap_Manger : MonoBehaviour {

	//---------道具九(+24)--------
	public void OnGame_Used_Item9_or_24(int _mapNo){
		// Map numbers not listed below leave _tagId at 0, so the lookup then asks for tag 0 of map
		// 0.
		int _tagId=0;
		// Only the listed maps have a target. Map 2 gives tag 8, but map 1 is absent here and
		// yields 0, unlike Get_Map_Tag, which maps both 1 and 2 to 8.
		switch(_mapNo){
		case 2:
			_tagId=8;//迷宮1
			break;
		case 4:
			_tagId=22;//迷宮2上
			break;
		case 6:
			_tagId=31;//迷宮3
			break;
		case 10:
			_tagId=37;//迷宮4
			break;
		case 12:
			_tagId=1;//迷宮5
			break;
		case 13:
			_tagId=88;//迷宮6上
			break;
		case 14:
			_tagId=65;//迷宮6下
			break;
		case 16:
			_tagId=63;//迷宮7
			break;
		case 17:
			_tagId=66;//迷宮8
			break;
		case 20:
			_tagId=84;//迷宮9上
			break;
		case 22:
			_tagId=60;//迷宮10上
			break;
		case 23:
			_tagId=57;//迷宮10右
			break;
		case 25:
			_tagId=81;//迷宮11
			break;
		case 30:
			_tagId=70;//迷宮12
			break;
		case 32:
			_tagId=77;//迷宮13
			break;
		case 35:
			_tagId=38;//迷宮14
			break;
		case 40:
			_tagId=82;//迷宮15
			break;
		case 43:
			_tagId=41;//迷宮16
			break;
		case 44:
			_tagId=68;//迷宮17
			break;
		case 46:
			_tagId=55;//迷宮18
			break;
		case 47:
			_tagId=17;//迷宮19
			break;
		case 48:
			_tagId=21;//迷宮20
			break;
		case 49:
			_tagId=47;//迷宮21
			break;
		case 50:
			_tagId=52;//迷宮22
			break;
		case 51:
			_tagId=43;//迷宮23
			break;
		case 52:
			_tagId=40;//迷宮24
			break;
		}
		// The entry is only a guard and its fields are not read. When it is null nothing happens:
		// no sound, no move, and the items panel stays visible.
		TMapTag_Data mapTag=TMapTag_Datas.Instance.Get(0,_tagId);
		if(mapTag!=null){
			// Map content is faded out before the move coroutine starts, and the items panel is
			// hidden right after the coroutine is queued.
			TMap_Contect.Instance.FaderOut();
			THelper.StopMusic();//停止音樂
			THelper.PlaySound(Item9_24_AudioClip);//聲音

			// Moves to the tag on map 0, with the same fixed numeric arguments as the
			// parameterless OnGame_Used_Item7_or_20.
			StartCoroutine(OnCoroutine_MoveTo(0,_tagId,4,1,2,8));//移動
			TUsed_Items_Plane.Instance.Hiden();
		}
	}
	//--------取得Ｒpg座標---------
	public Vector3 Get_Map0_XY(){
		// On map 0 the player's live local position is returned. On any other map the position
		// comes from that map's tag entry in the map 0 tag table.
		if(TGameData.Instance.MapNo==0){//在Rpg的情況下取得Ｒpg現在位置
			// This is the local position, not the world position.
			return TPlayer.Instance.transform.localPosition;
		}else{
			int mapTagId=Get_Map_Tag();
			TMapTag_Data mapTag=TMapTag_Datas.Instance.Get(0,mapTagId);
			if(mapTag!=null){
				// Z is always 0 on this path.
				return new Vector3(mapTag.X,mapTag.Y,0);
			}
		}
		// Reached only when the tag of the current map has no entry in the map 0 table.
		return Vector3.zero;
	}
	//-------取得目前標籤-------
	public int Get_Map_Tag(){
		// Map 0, map numbers above 52 and any other unlisted value return 0.
		int _tagId=0;
		// Several map numbers share one tag. For example, maps 7, 8, 9 and 10 all return 37.
		switch(TGameData.Instance.MapNo){
		case 1:
		case 2:
			_tagId=8;//迷宮1
			break;
		case 3:
		case 4:
			_tagId=22;//迷宮2上
			break;
		case 5:
		case 6:
			_tagId=31;//迷宮3
			break;
		case 7:
		case 8:
		case 9:
		case 10:
			_tagId=37;//迷宮4
			break;
		case 11:
		case 12:
			_tagId=1;//迷宮5
			break;
		case 13:
			_tagId=88;//迷宮6上
			break;
		case 14:
			_tagId=65;//迷宮6下
			break;
		case 15:
		case 16:
			_tagId=63;//迷宮7
			break;
		case 17:
			_tagId=66;//迷宮8
			break;
		case 18:
		case 19:
		case 20:
		case 21:
			_tagId=84;//迷宮9上
			break;
		case 22:
		case 23:
			// Maps 22 and 23 split on the player's local x. At x = 21.0 the result is 57; at
			// exactly 20.48 the test is false and the result is 60.
			if(TPlayer.Instance.transform.localPosition.x>20.48f){//假設此列成立
				_tagId=57;//迷宮10右
				}else{//假設此列不成立
					_tagId=60;//迷宮10上 or 迷宮10中
			}
			break;
		case 24:
		case 25:
		case 26:
		case 27:
			_tagId=81;//迷宮11
			break;
		case 28:
		case 29:
		case 30:
			_tagId=70;//迷宮12
			break;
		case 31:
		case 32:
			_tagId=77;//迷宮13
			break;
		case 34:
		case 35:
			_tagId=38;//迷宮14
			break;
		case 33:
			// Map 33 splits on local y instead. At y = 25 the result is 72; at 20.48 or below it
			// is 74.
			if(TPlayer.Instance.transform.localPosition.y>20.48f){//假設此列成立
				_tagId=72;//迷宮15 右半部
				}else{//假設此列不成立
					_tagId=74;//迷宮15 左半部
			}
			break;
		case 36:
		case 37:
		case 38:
		case 39:
		case 40:
		case 41:
		case 42:
			_tagId=82;//迷宮16
			break;
		case 43:
			_tagId=41;//迷宮17
			break;
		case 44:
			_tagId=68;//迷宮18
			break;
		case 45:
		case 46:
			_tagId=55;//迷宮19
			break;
		case 47:
			_tagId=17;//迷宮20
			break;
		case 48:
			_tagId=21;//迷宮21
			break;
		case 49:
			_tagId=47;//迷宮22
			break;
		case 50:
			_tagId=52;//迷宮23
			break;
		case 51:
			_tagId=43;//迷宮24
			break;
		case 52:
			_tagId=40;//迷宮25
			break;
		}
		// The caller must handle 0 as a possible result.
		return _tagId;
	}
	/// <summary>
	/// Resolves the tag from the current map. Unlike Item9_or_24, it stops music and plays the
	/// sound before fading out, and it shares the same null guard.
	/// </summary>
	public void OnGame_Used_Item7_or_20(){
		int _tagId=Get_Map_Tag();
		TMapTag_Data mapTag=TMapTag_Datas.Instance.Get(0,_tagId);
		if(mapTag!=null){
			THelper.StopMusic();//停止音樂
			THelper.PlaySound(Item7_20_AudioClip);//聲音
			TMap_Contect.Instance.FaderOut();
			StartCoroutine(OnCoroutine_MoveTo(0,_tagId,4,1,2,8));//移動
			TUsed_Items_Plane.Instance.Hiden();
		}
	}
	//-----移動設定------
	public void OnGame_Used_Item7_or_20(int _mapno,Vector3 _rpg_position,int _rpg_dir){
		// This overload takes an explicit destination and has no lookup or guard. The map icon is
		// switched off first.
		TControl_Plane.Instance.Map_Icon_Off();
		THelper.StopMusic();//停止音樂
		THelper.PlaySound(Item7_20_AudioClip);//聲音
		TMap_Contect.Instance.FaderOut();
		// Uses the OnCoroutine_MoveTo overload that takes a position and direction, with its own
		// fixed timing arguments.
		StartCoroutine(OnCoroutine_MoveTo(_mapno,_rpg_position,_rpg_dir,2,8,0.5f));//移動
		TUsed_Items_Plane.Instance.Hiden();
	}
	//-------紀錄點------
	IEnumerator OnCoroutine_Record_Shop(){
		// The text panel singleton is cached, and every menu wait below polls its flags.
		TText_Plane _ins=TText_Plane.Instance;
		
		// The status info is shown for the whole dialogue and hidden again only on exit.
		FActor.Actor_Info.Display_Talk_Info();//將目前資訊值帶入菜單屏幕作畫
		//主選單
		bool _exit=false;
		// The loop repeats only when the player answers yes and then cancels the slot picker. The
		// key sound and the opening menu then replay.
		do{
			THelper.PlaySound(Press_Key_AudioClip);
			// At level 99 no experience gap is computed, and message 4 is shown without an
			// argument.
			if((int)TGameData.Instance.Level==99){//升級菜單=================
				_ins.Display_Shop_Menu("Record_Shop",4,2);//"等級已是頂尖,繼續攻略吧[b]要寫入資料嗎?",
			}else{
				// Worked example: the next level needs 500 and Exp is 420, so _exp is 80 and
				// message 1 shows "80". If Exp has reached 500, _exp is 0 or negative and message
				// 6 is used.
				int _exp=TGameData.Instance.Get_Level_Exp(TGameData.Instance.Level+1)-TGameData.Instance.Exp;
				if(_exp>0){
					_ins.Display_Shop_Menu("Record_Shop",1,2,_exp.ToString());//"再累積#點經驗就可升級![b]要寫入資料嗎?"
				}else{
					_ins.Display_Shop_Menu("Record_Shop",6,2,_exp.ToString());//"已經可以升級了![b]要寫入資料嗎?";
				}
			}
			//等待選擇
			while(_ins.Wait_Shop_Menu_Flag){yield return null;}
			// Menu3_Ans 0 is the first (yes) option.
			if(_ins.Menu3_Ans==0){//选择-是
				//保存进度
				TText_Plane.Instance.Display_LoadGame_Menu();
				// Blocks until the slot picker closes. A negative selection means it was
				// cancelled.
				while(_ins.Wait_LoadGame_Menu_Flag){yield return null;}
				if(_ins.LoadGame_Menu_Selected>=0){
					// Slot is set before Save so the saved data records the slot it was written
					// to.
					TGameData.Instance.Slot=_ins.LoadGame_Menu_Selected;//存至指定存檔
					
					TCircle_Mask.Instance.FaderIn(TPlayer.Instance.transform.position,0.5f);
					// Waits while the circle mask closes, so the save happens on a covered screen.
					yield return new WaitForSeconds(1f);//等待1s
					TGameData.Instance.Save(TGameData.Instance.Slot);
					TCircle_Mask.Instance.FaderOut(TPlayer.Instance.transform.position,0.5f,true);
					
					// Shown after the mask starts reopening; _exit then ends the loop once the
					// text is dismissed.
					_ins.Display_Shop_Text("Record_Shop",3);//"資料寫入中……[n]日前「資料保存」第1格へ資料成功已清除。"
					while(_ins.Wait_Text_Flag){yield return null;}
					_exit=true;
				}else{
					_exit=false;
				}
				
			}else{//选择-否
				_ins.Display_Shop_Text("Record_Shop",5);//"繼續攻略吧![br]後日如有需求請繼續使用此設施,日後有任何問題::直接請教NPC或此設施聯絡.Thank you"
				while(_ins.Wait_Text_Flag){yield return null;}
				_exit=true;
				}
		}while(!_exit); 
	
		//离开菜单
		_ins.Hiden(true);
		// Closes the info shown at the start of the dialogue.
		FActor.Actor_Info.Hiden();
		yield return null;
	}
	
	//------Hotel Shop--------
	IEnumerator OnCoroutine_Hotel_Shop(){
		// The inn price is read once, before the menu, and the same value is shown and charged.
		TText_Plane _ins=TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();//將目前資訊值帶入菜單屏幕作畫
		
		int _gold=TGameData.Instance.Get_Hotel_Gold();

		//主選單
		THelper.PlaySound(Press_Key_AudioClip);
		_ins.Display_Shop_Menu("Hotel_Shop",1,2,_gold.ToString());//"#以降超過23點會以#向未來借帳![b]先離開再找時機宿宿看?"
		//等待選擇
		while(_ins.Wait_Shop_Menu_Flag){yield return null;}
		// On yes, gold below the price shows message 5 and changes nothing. Otherwise the stay is
		// charged.
		if(_ins.Menu3_Ans==0){//选择-是
			//是否有足夠支付的現金
			if(TGameData.Instance.Gold<_gold){
				//現金不足
				_ins.Display_Shop_Text("Hotel_Shop",5);//"真抱歉本宿爪觝ル]下閉了…[b]換個地方安息…吧…"
				while(_ins.Wait_Text_Flag){yield return null;}
			}else{
				//扣除旅館費用
				THelper.PlaySound(Hotel_AudioClip);
				// The inn animation plays for 1.25 s before the mask closes.
				TText_Anime_Image.Instance.Show(TText_Anime_Image.TType.Hotel);
				yield return new WaitForSeconds(1.25f);//等待1.25s
				//旅館動畫
				TCircle_Mask.Instance.FaderIn(TPlayer.Instance.transform.position,0.5f);
				yield return new WaitForSeconds(1f);//等待1s
				
				// HP, MP and gold change only while the mask covers the screen, between FaderIn
				// and FaderOut.
				TGameData.Instance.HP=TGameData.Instance.Max_HP;//增加HP
				TGameData.Instance.MP=TGameData.Instance.Max_MP;//增加MP
				TGameData.Instance.Gold-=_gold;			//扣除旅館
				TStatus_Plane.Instance.Update_Gold();
				
				TCircle_Mask.Instance.FaderOut(TPlayer.Instance.transform.position,0.5f,true);
				
				_ins.Display_Shop_Text("Hotel_Shop",3);//"您休息的不錯!"
				// The HP and MP bars are refreshed after the message starts, and the gold bar was
				// already refreshed above.
				TStatus_Plane.Instance.Update_HP();
				TStatus_Plane.Instance.Update_MP();
				while(_ins.Wait_Text_Flag){yield return null;}
			}
		}else{//选择-否
			// The answer was no; nothing is charged.
			_ins.Display_Shop_Text("Hotel_Shop",4);
			while(_ins.Wait_Text_Flag){yield return null;}
		}

		//离开菜单
		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}
	
	
	//-----道具商店-商品設定-------
	IEnumerator OnCoroutine_Item_Shop(){
		// The outer loop shows the main menu until Menu3_Ans is 2. Answer 0 buys, 1 sells and 2
		// leaves.
		TText_Plane _ins=TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();
		//主選單
		do{
			THelper.PlaySound(Press_Key_AudioClip);
			_ins.Display_Shop_Menu("Item_Shop",1,2);//"歡迎來到道具商店![n]要做什麼。"
			//等待選擇
			while(_ins.Wait_Shop_Menu_Flag){yield return null;}
			switch (_ins.Menu3_Ans){
			case 0:
				//===資料讀取=========
				TBuy_Item _buy_item;
				// The buy list reopens after each purchase and ends once the list closes without a
				// TBuy_Item selected.
				do{
					//道具資料庫顯示
					TItems_Image.Instance.Show("Buy_Item");
					//道具解釋
					do{
						// Info_Item is polled every frame while the list is open. It is cleared
						// after reading, so each highlighted item prints its text once.
						_buy_item=TItems_Image.Instance.Info_Item as TBuy_Item;
						if(_buy_item!=null){
							TItems_Image.Instance.Info_Item=null;
							//道具資料顯示
							if(TGameData.Instance.Gold<_buy_item.Gold){
								// The message is chosen by comparing current gold with the price:
								// message 3 when short, message 10 otherwise.
								_ins.Display_Shop_Text("Item_Shop",3,_buy_item.Name,"$"+_buy_item.Gold.ToString());//"需要{0}#圓。資金不足喔!"
							}else{
								_ins.Display_Shop_Text("Item_Shop",10,_buy_item.Name,"$"+_buy_item.Gold.ToString());//"{0}#圓。真是尤物!!"
							}
						}
						yield return null;	
					}while(_ins.Wait_Items_Menu_Flag);
					// After the list closes, Selected_Item decides whether a purchase happens. A
					// null or non-TBuy_Item value ends the buy loop.
					_buy_item=TItems_Image.Instance.Selected_Item as TBuy_Item;
					//選擇道具==
					if(_buy_item!=null){
						//購買道具
						THelper.PlaySound(Buy_AudioClip);
                        //購買道具動畫
                        TText_Anime_Image.Instance.Show(TText_Anime_Image.TType.Buy);

						//道具扣款////"{0}#是-圓。要買下它吗?"
						_ins.Display_Shop_Text("Item_Shop",11,"$"+_buy_item.Gold.ToString());
						// Gold drops by the price and the item count rises by one, for example 300
						// gold and a 120 item leave 180.
						TGameData.Instance.Gold-=_buy_item.Gold;//扣款
						TGameData.Instance.Add_Item_CC(_buy_item.Id,1);	//加入
						//刷新金幣
						TStatus_Plane.Instance.Update_Gold();//顯示
						//等待丙者結束	
						while(_ins.Check_Disp_Text_End){yield return null;}
		
						//2秒後離開
						yield return new WaitForSeconds(2);
						// The prompt shown before the list reopens comes from the Arms_Shop text
						// table.
						_ins.Display_Shop_Text("Arms_Shop",4);//"需要什麼?[br]請指示"
					}
				}while(_buy_item!=null);
			break;
			case 1:
				//===資料讀取=========
				if(TGameData.Instance.Is_Have_Item()){
					// Selling is offered only when Is_Have_Item is true; otherwise message 7 is
					// shown.
					TSale_Item _sale_item;
					do{
						//道具資料庫顯示
						TItems_Image.Instance.Show("Sale_Item");
						
						//道具解釋
						do{
							// The same polling pattern as buying applies. A price of 0 shows
							// message 8 instead of the price text.
							_sale_item=TItems_Image.Instance.Info_Item as TSale_Item;
							if(_sale_item!=null){
								TItems_Image.Instance.Info_Item=null;
								//道具資料顯示
								//裝備中的道具無法販賣
								if(_sale_item.Gold==0){
									_ins.Display_Shop_Text("Item_Shop",8);//"你不會那麼無聊吧。!"							
								}else{
									_ins.Display_Shop_Text("Item_Shop",6,_sale_item.Name,"$"+_sale_item.Gold.ToString());//"{0}吧?這麼高價收無妨。#圓。沒問題吗?"
								}
							}
							yield return null;	
						}while(_ins.Wait_Items_Menu_Flag);
						_sale_item=TItems_Image.Instance.Selected_Item as TSale_Item;
						//選擇道具==
						if(_sale_item!=null){
							//出售音效
							THelper.PlaySound(Sale_AudioClip);
							//出售道具動畫
							TText_Anime_Image.Instance.Show(TText_Anime_Image.TType.Sale);
							
							//道具加款
							_ins.Display_Shop_Text("Item_Shop",9,"$"+_sale_item.Gold.ToString());//"#圓。真是便宜呀…"
							// The sale adds the price to gold and then lowers the item count by
							// one.
							TGameData.Instance.Gold+=_sale_item.Gold;//加款
							//道具扣除
							TGameData.Instance.Add_Item_CC(_sale_item.Id,-1);
							//刷新金幣
							TStatus_Plane.Instance.Update_Gold();//顯示
							//等待丙者結束	
							while(_ins.Check_Disp_Text_End){yield return null;}
			
							//2秒後離開
							yield return new WaitForSeconds(2);

							_ins.Display_Shop_Text("Arms_Shop",4);//"需要什麼?[br]請指示"
						}
					}while(_sale_item!=null);
				}else{
					// No items to sell; this waits for the text, then returns to the main menu.
					_ins.Display_Shop_Text("Item_Shop",7);//"装备严唳&1存票`0]]]?還是不要焉…"
					//等待選擇
					while(_ins.Wait_Text_Flag){yield return null;}
				}
			break;
			case 2:
				//新資訊
				_ins.Display_Shop_Text("Item_Shop",5);//"要再次使用請贊助我微量零錢以上。"
				while(_ins.Wait_Text_Flag){yield return null;}
			break;	
			}
		}while(_ins.Menu3_Ans!=2);
		//离开菜单
		_ins.Hiden(true);
		// Both the text panel and the actor info are closed on leaving.
		FActor.Actor_Info.Hiden();
	}
	//------裝備商店-商品設定-------
	IEnumerator OnCoroutine_Arms_Shop(){
		// Mirrors the item shop, using TBuy_Arms and TSale_Arms with Add_Arms_CC and the Arms_Shop
		// texts.
		TText_Plane _ins=TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();
		//主選單
		do{
			THelper.PlaySound(Press_Key_AudioClip);
			_ins.Display_Shop_Menu("Arms_Shop",1,2);//"歡迎來到裝備商店![n]要做什麼。"
			//等待選擇
			while(_ins.Wait_Shop_Menu_Flag){yield return null;}
			switch (_ins.Menu3_Ans){
			case 0:
				//===資料讀取=========
				TBuy_Arms _buy_arms;
				do{
					//道具資料庫顯示
					TItems_Image.Instance.Show("Buy_Arms");
					//道具解釋
					do{
						// Info_Item is read and cleared each frame while the equipment list is
						// open.
						_buy_arms=TItems_Image.Instance.Info_Item as TBuy_Arms;
						if(_buy_arms!=null){
							TItems_Image.Instance.Info_Item=null;
							//道具資料顯示去
							if(TGameData.Instance.Gold<_buy_arms.Gold){
								_ins.Display_Shop_Text("Arms_Shop",3,_buy_arms.Name,"$"+_buy_arms.Gold.ToString());//"需要{0}#圓。資金不足喔!"
							}else{
								_ins.Display_Shop_Text("Arms_Shop",10,_buy_arms.Name,"$"+_buy_arms.Gold.ToString());//"{0}#圓。真是尤物!!"
							}
						}
						yield return null;	
					}while(_ins.Wait_Items_Menu_Flag);
					// A non-null TBuy_Arms selection completes a purchase; otherwise the buy loop
					// ends.
					_buy_arms=TItems_Image.Instance.Selected_Item as TBuy_Arms;
					//選擇道具==
					if(_buy_arms!=null){
						//購買音效
						THelper.PlaySound(Buy_AudioClip);
						//購買道具動畫
						TText_Anime_Image.Instance.Show(TText_Anime_Image.TType.Buy);

						//道具扣款
						_ins.Display_Shop_Text("Arms_Shop",11,_buy_arms.Gold.ToString());//"{0}#是-圓。要買下它吗?"
						// Gold drops by the price and one copy is added to the equipment counts.
						TGameData.Instance.Gold-=_buy_arms.Gold;//扣款
						TGameData.Instance.Add_Arms_CC(_buy_arms.Id,1);	//加入
						//刷新金幣
						TStatus_Plane.Instance.Update_Gold();//顯示
						//等待丙者結束	
						while(_ins.Check_Disp_Text_End){yield return null;}
		
						//2秒後離開
						yield return new WaitForSeconds(2);
						_ins.Display_Shop_Text("Arms_Shop",4);//"需要什麼?[br]請指示"
					}
				}while(_buy_arms!=null);
			break;
			case 1:
				//===資料讀取=========
				if(TGameData.Instance.Is_Have_Arms()){
					// Selling is offered only when Is_Have_Arms is true.
					TSale_Arms _sale_arms;
					do{
						//道具資料庫顯示
						TItems_Image.Instance.Show("Sale_Arms");
						
						//道具解釋
						do{
							_sale_arms=TItems_Image.Instance.Info_Item as TSale_Arms;
							if(_sale_arms!=null){
								TItems_Image.Instance.Info_Item=null;
								//道具資料顯示
								//判斷是否是目前已經裝備的武武器\防具
								if((TGameData.Instance.Used_Armor==_sale_arms.Id||TGameData.Instance.Used_Arms==_sale_arms.Id)&&TGameData.Instance.Get_Arms_CC(_sale_arms.Id)==1){
									THelper.PlaySound(Used_Error_AudioClip);
									_ins.Display_Shop_Text("Arms_Shop",12);//"此武武器\防具⑺参]有裝備]]]"
								}else{
									//裝備中的道具無法販賣
									if(_sale_arms.Gold==0){
										_ins.Display_Shop_Text("Arms_Shop",8);//"你不會那麼無聊吧。!"							
									}else{
										_ins.Display_Shop_Text("Arms_Shop",6,_sale_arms.Name,"$"+_sale_arms.Gold.ToString());//"{0}吧?這麼高價收無妨。#圓。沒問題吗?"
									}
								}
							}
							yield return null;	
						}while(_ins.Wait_Items_Menu_Flag);
						_sale_arms=TItems_Image.Instance.Selected_Item as TSale_Arms;
						//選擇道具==
						if(_sale_arms!=null){
							//出售音效
							THelper.PlaySound(Sale_AudioClip);
							//出售道具動畫
							TText_Anime_Image.Instance.Show(TText_Anime_Image.TType.Sale);

							//道具加款
							_ins.Display_Shop_Text("Arms_Shop",9,"$"+_sale_arms.Gold.ToString());//"#圓。真是便宜呀…"
							// Here the gold display is refreshed before the equipment count is
							// lowered.
							TGameData.Instance.Gold+=_sale_arms.Gold;//加款
							//刷新金幣
							TStatus_Plane.Instance.Update_Gold();//顯示
							//道具扣除
							TGameData.Instance.Add_Arms_CC(_sale_arms.Id,-1);
							//等待丙者結束	
							while(_ins.Check_Disp_Text_End){yield return null;}
			
							//2秒後離開
							yield return new WaitForSeconds(2);

							_ins.Display_Shop_Text("Arms_Shop",4);//"需要什麼?[br]請指示"
						}
					}while(_sale_arms!=null);
				}else{
					_ins.Display_Shop_Text("Arms_Shop",7);//"装备严唳&1存票`0]]]?還是不要焉…"
					//等待選擇
					while(_ins.Wait_Text_Flag){yield return null;}
				}
			break;
			case 2:
				// Leaving shows this text, and the loop condition then ends the shop.
				_ins.Display_Shop_Text("Arms_Shop",5);//"到破城找垃圾王撿吧!!"
				while(_ins.Wait_Text_Flag){yield return null;}
			break;	
			}
		}while(_ins.Menu3_Ans!=2);
		//离开菜单
		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}
	//---------讀取遊戲----------
	public void OnGame_Load(int _slot){
		// Runs the load as a coroutine so the fade and waits can span frames.
		StartCoroutine(OnCoroutine_Load(_slot));
	}
	IEnumerator OnCoroutine_Load(int _slot){
		TControl_Plane.Instance.Hiden();
		// The mask centres 1.28 units above the player's position.
		TCircle_Mask.Instance.FaderIn(TPlayer.Instance.Position+ new Vector3(0,1.28f,0),0.5f);
		// Waits for the mask to close before the game state is replaced.
		yield return new WaitForSeconds(1f);
		// Loading replaces MapNo, position and direction, and everything below reads the new
		// values.
		TGameData.Instance.Load(_slot);
		if(TGameData.Instance.MapNo==0){
			// On map 0 the map icon is switched off.
			TControl_Plane.Instance.Map_Icon_Off();	
		}
		// The map is built before the player is initialised and placed.
		Builder_Map();//地圖產生
		PlayBgm(0.5f);						//背景音樂
		// The argument tells Init whether the loaded map is map 0.
		TPlayer.Instance.Init(TGameData.Instance.MapNo==0);		//玩家初始值
		// Position comes from saved X and Y, with Z fixed at 0.
		TPlayer.Instance.transform.position=new Vector3(TGameData.Instance.Player_X,TGameData.Instance.Player_Y,0);//玩家位置
		TPlayer.Instance.RpgDir=TGameData.Instance.Player_Dir;	
		TControl_Plane.Instance.Hiden();			//左右列隱藏
		// The camera is initialised after the player has moved, so it locks onto the loaded
		// position.
		TCameraFollow.Instance.Init ();				//cam鎖定
		TUsed_Items_Plane.Instance.Hiden();			//道具隱藏
		TStatus_Plane.Instance.Show();				//狀態顯示
		
		// The mask reopens around the player's new position.
		TCircle_Mask.Instance.FaderOut(TPlayer.Instance.Position+ new Vector3(0,1.28f,0),0.5f,true);
		Show_MapName();//圖片顯示
		//====讀取金幣貸款=================
		TLoadGame_Client.Instance.Req_Load_Gold(TGameData.Instance.Slot);
	}
	//---------保存遊戲----------
	public void OnGame_Save(int _slot){
		// Runs the save as a coroutine for the same fade timing as the save point.
		StartCoroutine(OnCoroutine_Save(_slot));
	}
	IEnumerator OnCoroutine_Save(int _slot){
		TCircle_Mask.Instance.FaderIn(TPlayer.Instance.transform.position,0.5f);
		yield return new WaitForSeconds(1f);//等待1s
		// Writes to the given slot after the 1 s covered wait.
		TGameData.Instance.Save(_slot);
		
		// Shows the item-image panel entry named "Admin_LoadSave" before the mask reopens.
		TUsed_Items_Image.Instance.Show("Admin_LoadSave");
	
		TCircle_Mask.Instance.FaderOut(TPlayer.Instance.transform.position,0.5f,true);
	}
	//======顯示=============
	void Disp_Map_FX(int _idx,Transform _tran){
		// Player, actor, door and event transforms get a 0.24 upward offset. Any other transform
		// gets no offset.
		Vector3 _vec =Vector3.zero;//位置修正
		if(_tran.GetComponent<TPlayer>()!=null
			||_tran.GetComponent<TActor>()!=null
			||_tran.GetComponent<TMapDoor>()!=null
			||_tran.GetComponent<TMapEvent>()!=null
			){
			//角色修正
			_vec =new Vector3(0,0.24f,0);
		}
		// Delegates to the parented overload with the chosen offset.
		Disp_Map_FX(_idx,_tran,_vec);
	}
	//=======顯示==========
	void Disp_Map_FX(int _idx,Transform _tran,Vector3 _position){
		// The index selects the prefab from FX_Map_prefab_ary. The instance is parented so it
		// follows the transform.
		GameObject _go=Instantiate(FX_Map_prefab_ary[_idx]);
		_go.transform.parent=_tran;
		//添加戶殺自己的Script
		if(_go.GetComponent<SelfDestruct>()==null){
			_go.AddComponent<SelfDestruct>();
		}
		// The position is local, relative to the parent set above.
		_go.transform.localPosition=_position;
		//-------次元修改(年表)------
		Renderer _renderer=_go.GetComponent<Renderer>();
		if (_renderer!=null){
			_renderer.sortingLayerName="FX";//次元修改
		}
		//-------次元修改(參照)------
		Renderer[] _render_ary=_go.GetComponentsInChildren<Renderer>(); 
		foreach(Renderer _render in _render_ary){
			_render.sortingLayerName="FX";//---次元修改(參照)---
		}
	}
	//=======顯示==========
	void Disp_Map_FX(int _idx,Vector3 _position){
		// This overload has no parent, so the local position it sets is the world position.
		GameObject _go=Instantiate(FX_Map_prefab_ary[_idx]);
		//添加戶殺自己的Script
		if(_go.GetComponent<SelfDestruct>()==null){
			_go.AddComponent<SelfDestruct>();	
		}
		_go.transform.localPosition=_position;
		//-------次元修改(年表)------
		Renderer _renderer=_go.GetComponent<Renderer>();
		if (_renderer!=null){
			_renderer.sortingLayerName="FX";//次元修改
		}
		//-------次元修改(參照)------
		Renderer[] _render_ary=_go.GetComponentsInChildren<Renderer>(); 
		foreach(Renderer _render in _render_ary){
			_render.sortingLayerName="FX";//---次元修改(參照)---
		}	
	}
	//--------協程------
	public void OnRpg_Used_Item(int _id){
		// Item use runs as a coroutine so effects and texts can wait.
		StartCoroutine(OnCoroutine_Used_Item(_id));
	}
	IEnumerator OnCoroutine_Used_Item(int _id){
		// Map content fades and the items panel hides before any effect plays.
		TMap_Contect.Instance.FaderOut();
		TUsed_Items_Plane.Instance.Hiden();	//道具隱藏
		Vector3 _vec =new Vector3(0,0.24f,0);
		// The first switch consumes the item and plays its effect. Ids 1, 2, 3, 4 and 10 use
		// effects 5, 6, 7, 8 and 10. Ids 8 and 23 are not consumed. Other ids do neither.
		switch (_id) {
		case 1:
			TGameData.Instance.Add_Item_CC(_id,-1);//道具扣除
			//FX顯示
			Disp_Map_FX(5,TPlayer.Instance.transform,_vec);
			yield return new WaitForSeconds(1f);//等待1s
			break;
		case 2:
			TGameData.Instance.Add_Item_CC(_id,-1);//道具扣除
			//FX顯示
			Disp_Map_FX(6,TPlayer.Instance.transform,_vec);
			yield return new WaitForSeconds(1f);//等待1s
			break;
		case 3:
			TGameData.Instance.Add_Item_CC(_id,-1);//道具扣除
			//FX顯示
			Disp_Map_FX(7,TPlayer.Instance.transform,_vec);
			yield return new WaitForSeconds(1f);//等待1s
			break;
		case 4:
			TGameData.Instance.Add_Item_CC(_id,-1);//道具扣除
			//FX顯示
			Disp_Map_FX(8,TPlayer.Instance.transform,_vec);
			yield return new WaitForSeconds(1f);//等待1s
			break;
		case 8:
			//FX顯示
			Disp_Map_FX(9,TPlayer.Instance.transform,_vec);
			 
			yield return new WaitForSeconds(0.2f);//等待0.2s
			
			// The sprite number cycles through 0 to 7, so 7 becomes 8 and wraps to 0.
			TGameData.Instance.Player_SpriteNo++;
			if(TGameData.Instance.Player_SpriteNo>=8){
				TGameData.Instance.Player_SpriteNo=0;
			}
			// The sprite changes 0.2 s into the effect, and the wait totals 1 s as with the other
			// ids.
			TPlayer.Instance.Change_Rpg();
			
			
			yield return new WaitForSeconds(0.8f);//等待0.8s
			break;
		case 10:
			TGameData.Instance.Add_Item_CC(_id,-1);//道具扣除
			//FX顯示
			Disp_Map_FX(10,TPlayer.Instance.transform,_vec);
			yield return new WaitForSeconds(1f);//等待1s
			break;
		case 23:
			//FX顯示
			Disp_Map_FX(11,TPlayer.Instance.transform,_vec);
			yield return new WaitForSeconds(1f);//等待1s
			break;
		}
		
		//以下效果
		TText_Plane _ins=TText_Plane.Instance;
		// These names are the arguments of the info texts below.
		string _player_name=TGameData.Instance.Player_Name;
		string _item_name=TText_Datas.Instance.Get_Item_Name(_id);
		//道具效果
		switch (_id) {
		// Item 1 heals a third of Max_HP, truncated. With Max_HP 100 it adds 33, so HP 90 becomes
		// 123 and is clamped to 100.
		case 1:
			// At full HP the item still counts as used and message 14 is shown.
			if(TGameData.Instance.HP>=TGameData.Instance.Max_HP){//HP超過*辱
				TGameData.Instance.HP=TGameData.Instance.Max_HP;//HP超過*辱
				_ins.Display_Info_Text(14,_player_name,_item_name);
			}else{
				TGameData.Instance.HP+=(int)(TGameData.Instance.Max_HP/3f);//HP+
				if(TGameData.Instance.HP>TGameData.Instance.Max_HP){//HP超過*辱
					TGameData.Instance.HP=TGameData.Instance.Max_HP;
				}
				_ins.Display_Info_Text(15,_player_name,_item_name);
			}
			while(_ins.Wait_Text_Flag){yield return null;}
			break;
		// Item 2 reports whether poisoning was present, then clears it either way.
		case 2:
			//解酒
			if(TGameData.Instance.Poisoning==0){
				//無效果
				_ins.Display_Info_Text(16,_player_name,_item_name);
			}else{
				TBlood_Image.Instance.Hiden(false);
					//有效果
					_ins.Display_Info_Text(17,_player_name,_item_name);
			}
			// Poisoning is reset and the blood overlay is hidden in both branches.
			TGameData.Instance.Poisoning=0;
			TBlood_Image.Instance.Hiden(false);
			while(_ins.Wait_Text_Flag){yield return null;}
			break;
		case 3:
			if(TGameData.Instance.HP>=TGameData.Instance.Max_HP){//HP超過*辱
				TGameData.Instance.HP=TGameData.Instance.Max_HP;//HP超過*辱
				_ins.Display_Info_Text(14,_player_name,_item_name);
			}else{
				// Item 3 heals half of Max_HP. For example, Max_HP 101 adds 50.
				TGameData.Instance.HP+=(int)(TGameData.Instance.Max_HP/2f);//HP+
				if(TGameData.Instance.HP>TGameData.Instance.Max_HP){//HP超過*辱
					TGameData.Instance.HP=TGameData.Instance.Max_HP;
				}
				_ins.Display_Info_Text(15,_player_name,_item_name);
			}
			while(_ins.Wait_Text_Flag){yield return null;}
			break;
		case 4:
			if(TGameData.Instance.HP>=TGameData.Instance.Max_HP){//HP超過*辱
				TGameData.Instance.HP=TGameData.Instance.Max_HP;//HP超過*辱
				_ins.Display_Info_Text(14,_player_name,_item_name);
			}else{
				// Item 4 restores HP to full.
				TGameData.Instance.HP=TGameData.Instance.Max_HP;	//HP最大
				_ins.Display_Info_Text(15,_player_name,_item_name);
			}
			while(_ins.Wait_Text_Flag){yield return null;}
			break;
		// Item 8 has no effect and no text after the sprite change.
		case 8:
			break;
		case 10:
			int _old_mp=TGameData.Instance.MP;//舊的cal
			// With integer bounds, Random.Range excludes the upper one, so this adds 10 to 19.
			int _add_mp=UnityEngine.Random.Range (10,20);
			TGameData.Instance.Adject_MP+=_add_mp;//cal微量
			// Max_MP is rebuilt from the level base plus the running total of Adject_MP. For
			// example, a base of 50 and 5 + 12 gives 67, and MP is then filled.
			TGameData.Instance.Max_MP=TGameData.Instance.Get_Level_MP (TGameData.Instance.Level)+TGameData.Instance.Adject_MP;//增加之度
			TGameData.Instance.MP=TGameData.Instance.Max_MP;
			_ins.Display_Info_Text(19,_player_name,_item_name);
			while(_ins.Wait_Text_Flag){yield return null;}
			break;
		// Item 23 has the same effect as item 2.
		case 23:
			//解酒
			if(TGameData.Instance.Poisoning==0){
				//無效果
				_ins.Display_Info_Text(16,_player_name,_item_name);
			}else{
				TBlood_Image.Instance.Hiden(false);

				//有效果
				_ins.Display_Info_Text(17,_player_name,_item_name);
			}
			TGameData.Instance.Poisoning=0;
			TBlood_Image.Instance.Hiden(false);
			while(_ins.Wait_Text_Flag){yield return null;}
			break;
		}	
		
		//關閉菜單
		_ins.Hiden(true);
		
		// Restores the control and status panels after any item text closes.
		TControl_Plane.Instance.Show();				//左右列顯示
		TStatus_Plane.Instance.Show();				//狀態顯示
	}
	//-----招式設定------
	public void OnRpg_Used_Moves(int _id){
		// Starts the move coroutine for the given id.
		StartCoroutine(OnCoroutine_Used_Moves(_id));
	}
	
}
