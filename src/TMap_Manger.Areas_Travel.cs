/*
 * Handles map input, travel, fights and game over for the map manager. The A button finds the
 * nearest actor within 0.48 and opens that map's talk, or else opens the first event in reach.
 * Area enter and exit hand off to map-specific coroutines. Travel hides the controls and covers
 * the screen, then rebuilds the map at the new place, uncovers the view and restores the music.
 * Boat trips walk through a table of waypoints. Fights wait for the fight manager and then end in
 * game over or hand control back. The story coroutines play a range of texts and then set event
 * flags, and some of those flags arm the next event with -1. Those are the flags that area entry
 * checks.
 */
using UnityEngine;
using System.Collections;

public partial class TMap_Manger : MonoBehaviour {

	//-------A鍵:對話或調查-------
	public void OnRpg_A_Button(){
		Vector3 _pos=TPlayer.Instance.transform.position;
		// The nearest actor within 0.48 is talked to; only without one is a map event searched.
		FActor=null;
		FMapEvent=null;
		float _near=0.48f;
		foreach(TActor _actor in TActors.Instance.Actor_List){
			float _dist=Vector3.Distance(_actor.transform.position,_pos);
			// Starting _near at 0.48 and lowering it to each match keeps the closest active actor;
			// with actors at 0.3 and 0.2, the one at 0.2 wins.
			if(_actor.gameObject.activeSelf&&_dist<=_near){
				FActor=_actor;
				_near=_dist;
			}
		}
		if(FActor!=null){
			// An actor on a map with no talk case does nothing, yet the return below still skips
			// the event search.
			switch(TGameData.Instance.MapNo){
			case 1:
				Disp_Map1_Talk();
				break;
			case 10:
				Disp_Map10_Talk();
				break;
			case 12:
				Disp_Map12_Talk();
				break;
			case 13:
				Disp_Map13_Talk();
				break;
			case 17:
				Disp_Map17_Talk();
				break;
			}
			return;
		}
		// Events take the first active one within reach in list order, not the nearest.
		foreach(TMapEvent _mapevent in TMapEvents.Instance.MapEvent_List){
			if(_mapevent.gameObject.activeSelf&&Vector3.Distance(_mapevent.transform.position,_pos)<=0.48f){
				FMapEvent=_mapevent;
				Disp_Map_Event();
				break;
			}
		}
	}
	//-------進入區域-------
	public void OnMapArea_Enter(TMapArea _area){
		FMapArea=_area;
		// The area id is kept so it can be read later, after FMapArea changes.
		FOld_MapArea_Id=_area.Id;
		switch(TGameData.Instance.MapNo){
		case 7:
			StartCoroutine(OnCoroutine_Disp_Item15_Maze());
			break;
		case 8:
			// Map 8 plays its maze scene only while the player holds none of item 16.
			if(TGameData.Instance.Get_Item_CC(16)<=0){
				StartCoroutine(OnCoroutine_Disp_Item16_Maze());
			}
			break;
		case 11:
			StartCoroutine(OnCoroutine_Disp_Item28_Well());
			break;
		case 12:
			// Only the first matching branch runs, so area 1 of map 12 never triggers the events
			// of areas 2 or 3.
			if(_area.Id==1&&!TGameData.Instance.Map12_Lake_Flag){
				StartCoroutine(OnCoroutine_Disp_Item28_Lake());
			}else if(_area.Id==2&&TGameData.Instance.Get_Events_Flag(28)==-1){
				StartCoroutine(OnCoroutine_Disp_Event28());
			}else if(_area.Id==3&&TGameData.Instance.Get_Events_Flag(31)==-1){
				StartCoroutine(OnCoroutine_Disp_Event31());
			}
			break;
		case 36:
			if(_area.Id==1&&TGameData.Instance.Get_Events_Flag(55)==-1){
				StartCoroutine(OnCoroutine_Disp_Event55_Enter());
			}
			break;
		case 37:
		case 41:
			StartCoroutine(OnCoroutine_Map37_38_40_41_Jump());
			break;
		case 42:
			StartCoroutine(OnCoroutine_Disp_Map42_Jump());
			break;
		case 38:
			if(_area.Id==1&&!TGameData.Instance.Map38_Lake_Flag){
				StartCoroutine(OnCoroutine_Disp_Map38_Lake());
			}else if(_area.Id==2){
				StartCoroutine(OnCoroutine_Map37_38_40_41_Jump());
			}
			break;
		case 39:
			StartCoroutine(OnCoroutine_Disp_Map39_TaiChi());
			break;
		case 40:
			if(_area.Id==1){
				StartCoroutine(OnCoroutine_Disp_Map40());
			}else if(_area.Id==2){
				StartCoroutine(OnCoroutine_Map37_38_40_41_Jump());
			}
			break;
		}
	}
	//-------離開區域-------
	public void OnMapArea_Exit(TMapArea _area){
		// Leaving area 1 of map 36 while event 55 is on and the player has not passed kills.
		if(TGameData.Instance.MapNo==36&&_area.Id==1&&TGameData.Instance.Get_Events_Flag(55)==-1){
			FMapArea=_area;
			StartCoroutine(OnCoroutine_Disp_Event55_Exit());
		}
	}
	//-------移動至標籤-------
	public void OnRpg_MoveTo(int _mapNo,int _tagId,int _rpg_dir){
		// The defaults are a 0.5 s cover, 1 s hold and 0.5 s uncover.
		StartCoroutine(OnCoroutine_MoveTo(_mapNo,_tagId,_rpg_dir,0.5f,1f,0.5f));
	}
	IEnumerator OnCoroutine_MoveTo(int _mapNo,int _tagId,int _rpg_dir,float _fadein_time,float _wait_time,float _fadeout_time){
		// The tag gives the destination's X and Y; Z is 0.
		TMapTag_Data _tag=TMapTag_Datas.Instance.Get(_mapNo,_tagId);
		yield return StartCoroutine(OnCoroutine_MoveTo(_mapNo,new Vector3(_tag.X,_tag.Y,0),_rpg_dir,_fadein_time,_wait_time,_fadeout_time));
	}
	//-------移動至座標-------
	IEnumerator OnCoroutine_MoveTo(int _mapNo,Vector3 _rpg_position,int _rpg_dir,float _fadein_time,float _wait_time,float _fadeout_time){
		// Control is taken and the controls hidden before the screen covers, so the player can't
		// walk during the move.
		TPlayer.Instance.Control_Flag=false;
		TControl_Plane.Instance.Hiden();
		// The mask closes on a point 1.28 above the player.
		TCircle_Mask.Instance.FaderIn(TPlayer.Instance.Position+new Vector3(0,1.28f,0),_fadein_time);
		yield return new WaitForSeconds(_wait_time);
		// The map is rebuilt while the screen is covered, then the player is placed on it.
		TGameData.Instance.MapNo=_mapNo;
		Builder_Map();
		TPlayer.Instance.Position=_rpg_position;
		// Map 0 gets the world-map look.
		TPlayer.Instance.Init(TGameData.Instance.MapNo==0);
		TPlayer.Instance.RpgDir=_rpg_dir;
		// The camera snaps only after the player has been placed, so the new map opens already
		// centred.
		TCameraFollow.Instance.Init();
		TCircle_Mask.Instance.FaderOut(TPlayer.Instance.Position+new Vector3(0,1.28f,0),_fadeout_time,true);
		Show_MapName();
		PlayBgm(0.5f);
	}
	//-------搭船-------
	public void OnRpg_Boat_MoveTo(int _boatNo){
		// _boatNo indexes this list, 0 to 4.
		float[][,] _boat_ary={Boat0_ary,Boat1_ary,Boat2_ary,Boat3_ary,Boat4_ary};
		StartCoroutine(OnCoroutine_Boat_MoveTo(_boat_ary[_boatNo]));
	}
	IEnumerator OnCoroutine_Boat_MoveTo(float[,] _ary){
		TPlayer.Instance.Control_Flag=false;
		TControl_Plane.Instance.Hiden();
		// Each row is one waypoint, walked in order.
		for(int i=0;i<_ary.GetLength(0);i++){
			// Each waypoint is [x, y] and the player faces up while sailing; a scripted walk does
			// not check walls.
			TPlayer.Instance.MoveTo_Position(new Vector3(_ary[i,0],_ary[i,1],0),0);
			// Each step waits until the player reaches the point before the next one starts.
			while(TPlayer.Instance.Wait_MoveTo_End){
				yield return null;
			}
		}
		TPlayer.Instance.Control_Flag=true;
		TControl_Plane.Instance.Show();
	}
	//-------隨機戰鬥-------
	IEnumerator OnCoroutine_Combat(int _bgNo,int _enemy,int _cc){
		THelper.PlaySound(CombatStart_AudioClip);
		TPlayer.Instance.Control_Flag=false;
		TControl_Plane.Instance.Hiden();
		TCameraFilter.Instance.Show_Blur_Radial_Fast_In();
		yield return new WaitForSeconds(0.5f);
		// Random fights use battle music 1, and _cc copies of the enemy.
		TFights_Manger.Instance.Show(_bgNo,1,_enemy,_cc>=2?_enemy:0,_cc>=3?_enemy:0,false,false,0);
		TCameraFilter.Instance.Show_Blur_Radial_Fast_Out();
		while(Wait_Combat_End()){
			yield return null;
		}
		// A negative Win_Status is a loss, which leads to game over after 1 s; any other result
		// restores the music and controls.
		if(TFights_Manger.Instance.Win_Status<0){
			THelper.PlaySound(Poisoning_Die_AudioClip);
			TPlayer.Instance.Die();
			Next(TGameState.GameOver,1f);
		}else{
			PlayBgm(0.5f);
			TPlayer.Instance.Control_Flag=true;
			TControl_Plane.Instance.Show();
		}
	}
	//-------遊戲結束-------
	void OnNext_GameOver(){
		TControl_Plane.Instance.Hiden();
		TGameOver_Image.Instance.Show();
		// The wait flag is set before the coroutine starts, so the first check already waits.
		FWait_A_Button=true;
		StartCoroutine(OnCoroutine_GameOver());
	}
	IEnumerator OnCoroutine_GameOver(){
		// Update clears the wait when Z is pressed.
		while(Wait_A_Button()){
			yield return null;
		}
		// Retry hides the picture and starts the game again.
		Next(TGameState.Retry);
	}
	void OnNext_Retry(){
		TGameOver_Image.Instance.Hiden();
		Next(TGameState.Start_Game);
	}
	void Map_On(){
		PlayBgm(0.5f);
	}
	//-------角色對話-------
	IEnumerator OnCoroutine_Disp_Actor_Talk(int _actorId,int[,] _msg_ary){
		TText_Plane _ins=TText_Plane.Instance;
		int _cc=_msg_ary.GetLength(0);
		for(int i=0;i<_cc;i++){
			TActor _actor=TActors.Instance.Get_Actor(_msg_ary[i,0]);
			_actor.Actor_Info.Display_Talk_Info();
			_ins.Display_Actor_Text(_actorId,_msg_ary[i,1],TGameData.Instance.Player_Name);
			while(_ins.Wait_Text_Flag){
				yield return null;
			}
			_actor.Actor_Info.Hiden();
		}
		_ins.Hiden(true);
	}
	//-------劇情事件-------
	/// <summary>
	/// Plays texts _no0 to _no1 of an event with the talk marker over actor _actorId (0 is the player).
	/// </summary>
	IEnumerator OnCoroutine_Disp_Story(int _eventno,int _actorId,int _no0,int _no1){
		TText_Plane _ins=TText_Plane.Instance;
		// A nonzero id must name an actor on the current map.
		TActor_Info _info=(_actorId==0)?TPlayer.Instance.Actor_Info:TActors.Instance.Get_Actor(_actorId).Actor_Info;
		_info.Display_Talk_Info();
		// Both ends are included, so texts 0 to 2 are three pages.
		for(int i=_no0;i<=_no1;i++){
			_ins.Display_Event_Text(_eventno,i,TGameData.Instance.Player_Name);
			while(_ins.Wait_Text_Flag){
				yield return null;
			}
		}
		_info.Hiden();
		_ins.Hiden(true);
	}
	IEnumerator OnCoroutine_Disp_Event14(){
		// FActor is the actor the A button chose.
		yield return StartCoroutine(OnCoroutine_Disp_Story(14,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(14,1);
	}
	IEnumerator OnCoroutine_Disp_Event15(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(15,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(15,1);
	}
	IEnumerator OnCoroutine_Disp_Event24(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(24,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(24,1);
	}
	IEnumerator OnCoroutine_Disp_Event27(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(27,FActor.Id,0,3));
		TGameData.Instance.Set_Events_Flag(27,1);
		// Finishing 27 arms event 28, which area 2 of map 12 starts.
		TGameData.Instance.Set_Events_Flag(28,-1);
	}
	IEnumerator OnCoroutine_Disp_Event45(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(45,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(45,1);
	}
	IEnumerator OnCoroutine_Disp_Event46(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(46,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(46,1);
	}
	IEnumerator OnCoroutine_Disp_Event48(){
		// Actor 0 puts the talk marker over the player.
		yield return StartCoroutine(OnCoroutine_Disp_Story(48,0,0,2));
		TGameData.Instance.Set_Events_Flag(48,1);
	}
	// Event 48_1 plays texts 10 to 12 of event 48.
	IEnumerator OnCoroutine_Disp_Event48_1(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(48,0,10,12));
		// Flag 48 moves from 1 to 2 after this second part.
		TGameData.Instance.Set_Events_Flag(48,2);
	}
	IEnumerator OnCoroutine_Disp_Event49(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(49,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(49,1);
		// Finishing 49 arms event 50.
		TGameData.Instance.Set_Events_Flag(50,-1);
	}
	IEnumerator OnCoroutine_Disp_Event52(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(52,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(52,1);
		// Finishing 52 arms event 53.
		TGameData.Instance.Set_Events_Flag(53,-1);
	}
	IEnumerator OnCoroutine_Disp_Event54(){
		yield return StartCoroutine(OnCoroutine_Disp_Story(54,FActor.Id,0,2));
		TGameData.Instance.Set_Events_Flag(54,1);
		// Finishing 54 arms event 55, which entering or leaving area 1 of map 36 then starts.
		TGameData.Instance.Set_Events_Flag(55,-1);
	}
}
