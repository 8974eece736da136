/*
 * Runs the map manager's scripted moments: using a healing or cure move from the item menu,
 * showing the map name, choosing map music, counting down to random encounters, and dispatching
 * NPC conversations on maps 1, 10, 12, 13 and 17. Each Disp_MapN_Talk switches on the shared
 * FActor.Id and starts a coroutine. That coroutine drives the TText_Plane singleton and yields
 * once per frame while its wait flags stay true, then hides the plane and the speaker's info
 * bubble. Event flags read through TGameData decide which branch runs; a flag still at -1 usually
 * selects the one-time event coroutine. Encounter progress persists between calls in the FCombat_*
 * fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class TMap_Manger : MonoBehaviour {

	// ----------------------------------
	IEnumerator OnCoroutine_Used_Moves( int _id )
	{
		// Closes the item-use overlay before any effect plays, so the move's animation and text
		// are not drawn over it.
		TMap_Contect.Instance.FaderOut();
		TUsed_Items_Plane.Instance.Hiden();

		// Raises the effect 0.24 units above the player's transform origin.
		Vector3 _vec = new Vector3( 0, 0.24f, 0 );
		// Only ids 1, 3, 4 and 12 get an effect and a one-second pause. Any other id skips both
		// switches and goes straight to restoring the control and status planes.
		switch( _id ){
		case 1:
			Disp_Map_FX( 14, TPlayer.Instance.transform, _vec );
			yield return new WaitForSeconds(1);
			break;
		case 3:
			Disp_Map_FX( 15, TPlayer.Instance.transform, _vec );
			yield return new WaitForSeconds(1);
			break;
		case 4:
			Disp_Map_FX( 16, TPlayer.Instance.transform, _vec );
			yield return new WaitForSeconds(1);
			break;
		case 12:
			Disp_Map_FX( 17, TPlayer.Instance.transform, _vec );
			yield return new WaitForSeconds(1);
			break;
		}

		// Both names are fetched once and passed as substitution arguments to whichever info
		// message the second switch shows.
		string _player_name = TGameData.Instance.Player_Name;
		string _moves_name = TText_Datas.Instance.Get_Moves_Name( _id );

		TText_Plane _ins = TText_Plane.Instance;
		switch( _id ){
		case 1:
			
			// Heals a third of Max_HP. For example, Max_HP 90 and HP 80 gives 110, which the check
			// below clamps to 90 and reports with message 14. A heal that lands exactly on Max_HP
			// also takes the clamped branch.
			TGameData.Instance.HP += TGameData.Instance.Max_HP / 3;
			
			if( TGameData.Instance.HP >= TGameData.Instance.Max_HP ){
				
				TGameData.Instance.HP = TGameData.Instance.Max_HP;
				
				_ins.Display_Info_Text( 14, _player_name, _moves_name );
				
			}else{
				
				_ins.Display_Info_Text( 15, _player_name, _moves_name );
			}
			
			// Every branch waits here until the text plane clears Wait_Text_Flag, so the planes
			// are not restored while the message is still up.
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
			break;
		case 3:
			
			// Same as id 1 but heals half of Max_HP. With Max_HP 90 and HP 30, HP becomes 75 and
			// message 15 is shown.
			TGameData.Instance.HP += TGameData.Instance.Max_HP / 2;
			
			if( TGameData.Instance.HP >= TGameData.Instance.Max_HP ){
				
				TGameData.Instance.HP = TGameData.Instance.Max_HP;
				
				_ins.Display_Info_Text( 14, _player_name, _moves_name );
				
			}else{
				
				_ins.Display_Info_Text( 15, _player_name, _moves_name );
			}
			
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
			break;
		case 4:
			
			// A poison counter of 0 means nothing to cure, so message 16 is shown. Otherwise the
			// blood overlay is hidden and message 17 is shown.
			if( TGameData.Instance.Poisoning == 0 ){
				
				_ins.Display_Info_Text( 16, _player_name, _moves_name );
				
			}else{
				
				TBlood_Image.Instance.Hiden(false);
				
				_ins.Display_Info_Text( 17, _player_name, _moves_name );
			}
			// The counter is reset and the overlay hidden on both paths, so the move always leaves
			// the player unpoisoned.
			TGameData.Instance.Poisoning = 0;
			TBlood_Image.Instance.Hiden(false);
			
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
			break;
		case 12:
			// Full restore. If HP is already at Max_HP, it is left untouched and message 14 is
			// shown instead of 15.
			if( TGameData.Instance.HP == TGameData.Instance.Max_HP ){
				
				_ins.Display_Info_Text( 14, _player_name, _moves_name );
				
			}else{
				
				TGameData.Instance.HP = TGameData.Instance.Max_HP;
				
				_ins.Display_Info_Text( 15, _player_name, _moves_name );
			}
			
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
			break;
		}

		// Control and status planes come back only after the message is dismissed, which keeps
		// input blocked during the move.
		_ins.Hiden(true);
		TControl_Plane.Instance.Show();
		TStatus_Plane.Instance.Show();
	}

	// ----------------------------------
	void Show_MapName()
	{
		// On map 43 a menu text replaces the map's own name until event flag 58 equals exactly 1.
		if( Map_Data.Id == 43 
		   && TGameData.Instance.Get_Events_Flag(58) != 1 ){

			TMapName.Instance.Show(TText_Datas.Instance.Get_Menu_Text(82));
		}else{

			TMapName.Instance.Show(Map_Data.Name);
		}
	}

	public void Test_Event( int _eventId )
	{
		// Each row holds target map id, x, y and facing direction. _eventId indexes a row
		// directly, so it must be 0 to 60 (61 rows), or the lookup throws. Some rows are
		// duplicates.
		float[,] _table = new float[,] {
			{ 2,29.84f, 19.52f, 4},
			{47, 12.32f, 28.64f, 4},
			{13,18.40f,22.88f,4},
			{48,11.36f,31.20f,4},
			{14,19.36f,30.24f,4},
			{ 4,13.28f,20.96f,4},
			{49,18.72f,15.20f,4},
			{15,25.12f,33.76f,4},
			{ 6,25.12f,31.20f,4},
			{44,24.16f,23.52f,4},
			{44,16.16f,23.52f,4},
			{44,10.40f,17.76f,4},
			{17,7.52f,15.52f,4},
			{50,19.04f,23.52f,4},
			{10,20.00f,19.36f,4},
			{10,24.80f,21.92f,4},
			{10,20.32f,7.84f,4},
			{51,19.68f,16.16f,4},
			{51,19.36f,21.28f,4},
			{20,20.96f,9.12f,4},
			{21,35.36f,8.16f,4},
			{21,35.36f,8.16f,4},
			{ 0,18.08f,14.56f,4},
			{22,16.16f,26.08f,4},
			{12,26.08f,31.20f,4},
			{12, 8.16f,29.60f,4},
			{26,30.80f,19.36f,4},
			{12,11.04f,14.56f,4},
			{29,25.12f,14.88f,4},
			{30,20.16f,24.16f,4},
			{12,11.04f,14.56f,4},
			{ 5,13.52f,27.68f,4},
			{ 4,20.64f,25.76f,4},
			{11,14.24f,15.52f,4},
			{ 9,17.44f,30.56f,4},
			{ 8, 9.44f,32.48f,4},
			{26,30.80f,19.36f,4},
			{ 9, 8.80f,24.16f,4},
			{ 8, 9.44f,32.48f,4},
			{ 5,20.00f,32.80f,4},
			{ 5, 8.80f,15.84f,4},
			{ 8,13.60f,10.08f,4},
			{ 7,27.85f,30.77f,4},
			{ 8,21.92f,33.76f,4},
			{ 5, 8.80f,15.84f,4},
			{ 1, 7.52f,33.44f,4},
			{ 1,15.84f, 6.88f,4},
			{32,18.64f,23.84f,4},
			{30,20.16f,24.16f,4},
			{12,11.04f,14.56f,4},
			{46,16.96f,34.32f,4},
			{45,21.60f,20.64f,4},
			{12,11.04f,14.56f,4},
			{34,15.52f,25.44f,4},
			{12,11.04f,14.56f,4},
			{40,20.88f, 5.92f,4},
			{36,20.56f,20.00f,4},
			{37,20.96f,20.00f,4},
			{43,16.56f,28.48f,4},
			{37,19.36f,14.24f,4},
			{37,21.28f,11.68f,4}
		};

		int _mapId;
		Vector3 _pos;
		int _dir;
		// The float cells are truncated to int. Row 1, for example, yields map 47 at (12.32,
		// 28.64) facing 4.
		_mapId 	= (int)(_table[_eventId,0]);
		_pos 	= new Vector3( _table[_eventId,1], _table[_eventId,2], 0.0f );
		_dir 	= (int)(_table[_eventId,3]);
		// The three trailing timing values are the same for every row.
		StartCoroutine(OnCoroutine_MoveTo( _mapId, _pos, _dir, 0.5f, 1.0f, 0.5f ));

	}

	// ----------------------------------
	public void PlayBgm( float _music_delay = 0.5f )
	{
		// Map 17 plays track 5 in place of its own BGM while event flag 12 is 0 or below. The path
		// then becomes "bgm/map5".
		int _no = Map_Data.Bgm_No;
		if( Map_Data.Id == 17 &&
		   	TGameData.Instance.Get_Events_Flag( 12 ) <= 0 ){

			_no = 5;
		}

		// The first timing argument is fixed at 0.5; only the delay comes from the caller.
		THelper.PlayMusic( "bgm/map" + _no, 0.5f, _music_delay, true );
	}

	// ----------------------------------
	void OnMapArea_Combat()
	{
		// A map without background or enemy tables never triggers encounters here.
		if( FBgNo_ary == null || FEnemy_ary == null ){

			return;
		}

		// Zero marks a spent or unstarted countdown, so a new walking budget is rolled. For
		// example, FCombat_Distance0 = 2 and a roll of 1.5 gives 2 × 1.5 × 15 = 45 units.
		if( FCombat_Distance1 == 0 ){

			FCombat_Distance1 = FCombat_Distance0 * Random.Range(1.0f, 2.0f) * 15.0f;
			Debug.Log(FCombat_Distance1);
		}

		float _dis = 0;
		// A zero FCombat_Position means no previous sample, so the first call only records the
		// position and subtracts nothing.
		if( FCombat_Position != Vector3.zero ){
			
			_dis = Vector3.Distance( FCombat_Position, TPlayer.Instance.transform.position );
			if( _dis > 0 ){
				
				FCombat_Distance1 = FCombat_Distance1 - _dis;
			}
		}
		// The position is stored on every call, so the next call measures only movement made since
		// this one.
		FCombat_Position = TPlayer.Instance.transform.position;

		// When the budget runs out it is reset to 0 so the next call rolls a fresh one, and one
		// encounter starts now.
		if( FCombat_Distance1 <= 0 ){
			
			FCombat_Distance1 = 0;

			// Random.Range with int bounds excludes the upper bound, so any index of either array
			// can be picked.
			int _bgNo = FBgNo_ary[ Random.Range( 0, FBgNo_ary.Length ) ];
			int _enemy = FEnemy_ary[ Random.Range( 0, FEnemy_ary.Length ) ];
			int _cc;
			// Sets the enemy count from level. Level 2 or below always gives 1. Levels 3 to 4 give
			// 1 or 2. Higher levels give 1 to 3, since the int upper bound is exclusive.
			if( TGameData.Instance.Level <= 2 ){
				_cc = 1;
			}else if( TGameData.Instance.Level <= 4 ){
				_cc = Random.Range( 1, 3 );
			}else{
				_cc = Random.Range( 1, 4 );
			}

			StartCoroutine(OnCoroutine_Combat( _bgNo, _enemy, _cc ));
		}
	}

	// ----------------------------------
	public void Disp_Map1_Talk()
	{
		// Each row of a message array is {actor id, message number}. A flag of 0 or above plays
		// the plain lines; a negative flag runs the event coroutine instead.
		switch( FActor.Id ){
		case 1:
			if( TGameData.Instance.Get_Events_Flag( 45 ) >= 0 ){

				int[,] _msg_ary = new int[,] { 	{FActor.Id,1} };
				StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary ));
			}else{

				StartCoroutine( OnCoroutine_Disp_Event45() );
			}
			break;
		case 2:
			if( TGameData.Instance.Get_Events_Flag( 46 ) >= 0 ){

				int[,] _msg_ary = new int[,] { 	{FActor.Id,1}, {FActor.Id,2} };
				StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary ));
			}else{

				StartCoroutine( OnCoroutine_Disp_Event46() );
			}
			break;
		}
	}

	// ----------------------------------
	public void Disp_Map10_Talk()
	{
		switch( FActor.Id ){
		case 1:
			int[,] _msg_ary1 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary1 ));
			break;
		case 2:
			// Flag 15 at -1 runs the event and at 0 shows message 3. Any other value, including
			// one below -1, shows messages 1 and 2.
			if( TGameData.Instance.Get_Events_Flag( 15 ) == -1 ){

				StartCoroutine( OnCoroutine_Disp_Event15() );
			}else if( TGameData.Instance.Get_Events_Flag( 15 ) == 0 ){

				int[,] _msg_ary = new int[,] { 	{FActor.Id,3} };
				StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary ));
			}else{

				int[,] _msg_ary = new int[,] { 	{FActor.Id,1}, {FActor.Id,2} };
				StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary ));
			}
			break;
		case 3:
			int[,] _msg_ary3 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary3 ));
			break;
		case 4:
			int[,] _msg_ary4 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary4 ));
			break;
		case 5:
			int[,] _msg_ary5 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary5 ));
			break;
		case 6:
			int[,] _msg_ary6 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary6 ));
			break;
		case 7:
			int[,] _msg_ary7 = new int[,] { 	{FActor.Id,1}, {FActor.Id,2} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary7 ));
			break;
		case 8:
			int[,] _msg_ary8 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary8 ));
			break;
		case 9:
			StartCoroutine( OnCoroutine_Disp_Event14() );
			break;
		case 10:
			int[,] _msg_ary10 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary10 ));
			break;
		case 11:
			StartCoroutine( OnCoroutine_Map10_Actor11() );
			break;
		// Actor 12 on this map has no reaction.
		case 12:

			break;
		case 13:
			StartCoroutine( OnCoroutine_Map10_Actor13() );
			break;
		case 14:
			StartCoroutine( OnCoroutine_Record_Shop() );
			break;
		case 15:
			StartCoroutine( OnCoroutine_Hotel_Shop() );
			break;
		case 16:
			StartCoroutine( OnCoroutine_Item_Shop() );
			break;
		case 17:
			StartCoroutine( OnCoroutine_Arms_Shop() );
			break;
		case 18:
			StartCoroutine( OnCoroutine_Map10_Actor18() );
			break;
		case 19:
			StartCoroutine( OnCoroutine_Map10_Actor19() );
			break;
		}
	}

	// ----------------------------------
	IEnumerator OnCoroutine_Map10_Actor11()
	{
		TText_Plane _ins = TText_Plane.Instance;

		// Marks the NPC as talking before its line appears; the bubble is hidden again at the end
		// of every path.
		FActor.Actor_Info.Display_Talk_Info();

		_ins.Display_Actor_Text(11,1);
		// Opens the menu once Check_Disp_Text_End clears, which is a different flag from the
		// Wait_Text_Flag polled after the later lines.
		while( _ins.Check_Disp_Text_End == true ){

			yield return null;
		}
				
		THelper.PlaySound( Talk_Menu_AudioClip );
		// A two-option menu; an answer of 0 means the first option was chosen.
		_ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(54), TText_Datas.Instance.Get_Menu_Text(45), null);
		while( _ins.Wait_Talk_Menu == true ){
			
			yield return null;
		}

		if( _ins.Talk_Menu_Ans == 0 ){

			// The fare is 20 gold. With less, message 3 is shown and nothing is charged.
			if( TGameData.Instance.Gold < 20 ){

				_ins.Display_Actor_Text(11,3);

				while( _ins.Wait_Text_Flag == true ){

					yield return null;
				}

				_ins.Hiden(true);
			}else{

				_ins.Display_Actor_Text(11,2, TGameData.Instance.Player_Name);

				while( _ins.Wait_Text_Flag == true ){

					yield return null;
				}

				// Gold is taken only after the confirmation text is dismissed, and the status
				// plane is refreshed right after so the shown total matches.
				TGameData.Instance.Gold -= 20;
				TStatus_Plane.Instance.Update_Gold();

				// Starts boat travel to destination 1 through the static Instance.
				Instance.OnRpg_Boat_MoveTo(1);

				// This path passes false to Hiden, while the decline and short-gold paths pass
				// true.
				_ins.Hiden(false);
			}
		}else{

			_ins.Hiden(true);
		}

		FActor.Actor_Info.Hiden();
	}

	// ----------------------------------
	IEnumerator OnCoroutine_Map10_Actor13()
	{
		TText_Plane _ins = TText_Plane.Instance;

		FActor.Actor_Info.Display_Talk_Info();
		
		_ins.Display_Actor_Text(13,1);
		while( _ins.Check_Disp_Text_End == true ){
			
			yield return null;
		}
		
		THelper.PlaySound( Talk_Menu_AudioClip );
		_ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(54), TText_Datas.Instance.Get_Menu_Text(45), null );
		while( _ins.Wait_Talk_Menu == true ){
			
			yield return null;
		}
		
		if( _ins.Talk_Menu_Ans == 0 ){
			
			// Same flow as actor 11, with a fare of 50 gold and boat destination 3.
			if( TGameData.Instance.Gold < 50 ){
				
				_ins.Display_Actor_Text(13,3);
				
				while( _ins.Wait_Text_Flag == true ){
					
					yield return null;
				}
				
				_ins.Hiden(true);
			}else{
				
				_ins.Display_Actor_Text(13,2, TGameData.Instance.Player_Name );
				
				while( _ins.Wait_Text_Flag == true ){
					
					yield return null;
				}
				
				TGameData.Instance.Gold -= 50;
				TStatus_Plane.Instance.Update_Gold();
				
				Instance.OnRpg_Boat_MoveTo(3);
				
				_ins.Hiden(false);
			}
		}else{
			
			_ins.Hiden(true);
		}
		
		FActor.Actor_Info.Hiden();
	}

	// ----------------------------------
	IEnumerator OnCoroutine_Map10_Actor18()
	{
		TText_Plane _ins = TText_Plane.Instance;

		FActor.Actor_Info.Display_Talk_Info();
		
		// Actors 18 and 19 each show one line, wait for it to be dismissed, and close.
		_ins.Display_Actor_Text(18,1);

		while( _ins.Wait_Text_Flag == true ){
			
			yield return null;
		}
		_ins.Hiden(true);
		
		FActor.Actor_Info.Hiden();
	}

	// ----------------------------------
	IEnumerator OnCoroutine_Map10_Actor19()
	{
		TText_Plane _ins = TText_Plane.Instance;

		FActor.Actor_Info.Display_Talk_Info();
		
		_ins.Display_Actor_Text(19,1);
		
		while( _ins.Wait_Text_Flag == true ){
			
			yield return null;
		}
		_ins.Hiden(true);

		FActor.Actor_Info.Hiden();
	}

	// ----------------------------------
	public void Disp_Map12_Talk()
	{
		switch( FActor.Id ){
		case 1:
			int[,] _msg_ary1 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary1 ));
			break;
		case 2:
			int[,] _msg_ary2 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary2 ));
			break;
		case 3:
			int[,] _msg_ary3 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary3 ));
			break;
		case 4:
			int[,] _msg_ary4 = new int[,] { 	{FActor.Id,1}, {FActor.Id,2}, {FActor.Id,3} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary4 ));
			break;
		case 5:
			int[,] _msg_ary5 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary5 ));
			break;
		case 6:
			int[,] _msg_ary6 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary6 ));
			break;
		case 7:
			int[,] _msg_ary7 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary7 ));
			break;
		case 8:
			int[,] _msg_ary8 = new int[,] { 	{FActor.Id,1} };
			StartCoroutine(OnCoroutine_Disp_Actor_Talk( FActor.Id, _msg_ary8 ));
			break;
		case 9:

			break;
		case 10:
			// Runs the first event whose flag is still -1, in the order 27, 30, 49, 52, 54. Once
			// all are set, it falls back to the staged dialogue coroutine.
			if( TGameData.Instance.Get_Events_Flag(27) == -1 ){

				StartCoroutine( OnCoroutine_Disp_Event27() );

			}else if( TGameData.Instance.Get_Events_Flag(30) == -1 ){

				StartCoroutine( OnCoroutine_Disp_Event30() );

			}else if( TGameData.Instance.Get_Events_Flag(49) == -1 ){

				StartCoroutine( OnCoroutine_Disp_Event49() );

			}else if( TGameData.Instance.Get_Events_Flag(52) == -1 ){

				StartCoroutine( OnCoroutine_Disp_Event52() );

			}else if( TGameData.Instance.Get_Events_Flag(54) == -1 ){
				
				StartCoroutine( OnCoroutine_Disp_Event54() );
				
			}else{
				
				StartCoroutine( OnCoroutine_Map12_Actor10() );
			}
			break;
		case 11:
			StartCoroutine( OnCoroutine_Record_Shop() );
			break;
		case 12:
			StartCoroutine( OnCoroutine_Hotel_Shop() );
			break;
		case 13:
			StartCoroutine( OnCoroutine_Item_Shop() );
			break;
		case 14:
			StartCoroutine( OnCoroutine_Arms_Shop() );
			break;
		case 15:
			// Actor 15 always runs event 24, with no flag check here.
			StartCoroutine( OnCoroutine_Disp_Event24() );
			break;
		case 16:
			StartCoroutine( OnCoroutine_Map12_Actor16() );
			break;
		}
	}

	// ----------------------------------
	IEnumerator OnCoroutine_Map12_Actor10()
	{
		TText_Plane _ins = TText_Plane.Instance;
		int[,] _ary;

		if( TGameData.Instance.Get_Events_Flag(28) == -1 ){

			// Rows are {speaker, message number}. Speaker 0 is the player; any other value is
			// looked up through TActors.
			_ary = new int[,] {
				{10, 0},
				{0, 1}
			};

		}else if( TGameData.Instance.Get_Events_Flag(31) == -1 ){
			
			_ary = new int[,] {
				{10, 15},
				{0, 16},
			};

		}else if( TGameData.Instance.Get_Events_Flag(50) == -1 ){
			
			_ary = new int[,] {
				{10, 17},
				{0, 18},
			};

		}else if( TGameData.Instance.Get_Events_Flag(53) == -1 ){
			
			_ary = new int[,] {
				{10, 19},
				{0, 20},
			};

		}else if( TGameData.Instance.Get_Events_Flag(55) == -1 ){
			
			_ary = new int[,] {
				{10, 21},
				{0, 22},
			};

		}else if( TGameData.Instance.Get_Events_Flag(58) == -1 ){
			
			_ary = new int[,] {
				{10, 23},
				{0, 24},
				{10, 25},
				{10, 26},
				{0, 27},
				{10, 28},
				{10, 29},
				{10, 30},
				{10, 31},
				{10, 32},
				{10, 33}
			};

		}else if( TGameData.Instance.Get_Events_Flag(59) == -1 ){
			
			_ary = new int[,] {
				{10, 34},
				{0 , 35},
				{10, 36},
				{10, 37},
				{10, 38},
				{10, 39},
				{0 , 40}
			};
			
		}else{
			
			_ary = new int[,] {
				{10, 2},
				{10, 3},
				{10, 4},
				{10, 5},
				{10, 6},
				{10, 7},
				{10, 8},
				{10, 9},
				{10, 10},
				{10, 11},
				{10, 12},
				{10, 13},
				{10, 14},
			};
		}

		TActor _actor = null;
		
		// GetLength(0) counts rows, so each script's length comes from its array alone.
		int _cc = _ary.GetLength(0);
		for( int i = 0; i < _cc; ++i ){
			
			int _actor_id = _ary[i,0];
			int _message_no = _ary[i,1];
			if( _actor_id == 0 ){
				_actor = null;
				TPlayer.Instance.Actor_Info.Display_Talk_Info();
			}else{
				
				// If the lookup returns null, no bubble is shown, but the line is still displayed.
				_actor = TActors.Instance.Get_Actor( _actor_id );
				if( _actor != null ){
					_actor.Actor_Info.Display_Talk_Info();
				}
			}
			
			// Every line comes from actor 10's text set, whoever the speaker is.
			_ins.Display_Actor_Text( 10, _message_no, TGameData.Instance.Player_Name );
			
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
			
			if( _actor != null ){
				_actor.Actor_Info.Hiden();
			}
			
			// The player's bubble is hidden after every line, whether or not it was shown.
			TPlayer.Instance.Actor_Info.Hiden();
		}
		
		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}

	// ----------------------------------
	IEnumerator OnCoroutine_Map12_Actor16()
	{
		// Switches to a different track on entry; nothing in this coroutine restores the map
		// music.
		THelper.PlayMusic("bgm/AKM026", 0.5f, 0.5f, true );

		TText_Plane _ins = TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();

		_ins.Display_Actor_Text(16,0);
		while( _ins.Check_Disp_Text_End == true ){
			
			yield return null;
		}
		
		THelper.PlaySound( Talk_Menu_AudioClip );
		_ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(73), TText_Datas.Instance.Get_Menu_Text(49), null );
		while( _ins.Wait_Talk_Menu == true ){
			
			yield return null;
		}

		if( _ins.Talk_Menu_Ans == 0 ){

			THelper.PlaySound( Hotel_AudioClip );

			TText_Anime_Image.Instance.Show( TText_Anime_Image.TType.Hotel );
			yield return new WaitForSeconds(1.25f);

			// HP and MP are restored while the circle mask is closed, between FaderIn and
			// FaderOut. The status plane is refreshed after the mask reopens.
			TCircle_Mask.Instance.FaderIn( TPlayer.Instance.transform.position, 0.5f );
			yield return new WaitForSeconds(1);

			TGameData.Instance.HP = TGameData.Instance.Max_HP;
			TGameData.Instance.MP = TGameData.Instance.Max_MP;

			TCircle_Mask.Instance.FaderOut( TPlayer.Instance.transform.position, 0.5f, true );

			// Picture 17 stays up through both closing lines and is removed once they are
			// dismissed.
			_ins.Display_Picture( 17, 1.0f );
			_ins.Display_Actor_Text(16,1);

			TStatus_Plane.Instance.Update_HP();
			TStatus_Plane.Instance.Update_MP();

			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}

			_ins.Display_Actor_Text(16,2,TGameData.Instance.Player_Name);
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}

			_ins.Hiden_Picture();
		}

		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}

	// ----------------------------------
	public void Disp_Map13_Talk()
	{
		switch( FActor.Id ){
		case 1:
			StartCoroutine( OnCoroutine_Map13_Actor1() );
			break;
		}
	}

	IEnumerator OnCoroutine_Map13_Actor1()
	{
		TText_Plane _ins = TText_Plane.Instance;
		
		// Hides the search pointer and control plane and marks the player with an exclamation
		// before the scene. The control plane is not shown again in this coroutine.
		TSearch_Ptr.Instance.Hiden();
		TPlayer.Instance.Actor_Info.Display_Exclamation_Info();

		TControl_Plane.Instance.Hiden();

		TMapDoor _mapdoor = TMapDoors.Instance.Get_Door( 1 );

		TActor _actor = null;
		// The full scene plays only while door 1's object is active.
		if( _mapdoor.gameObject.activeSelf ){

			int[,] _ary0 = new int[,] { 	{1,7}, {0,8},{1,9}, {-1,0},
										{1,10},};
			
			int _cc = _ary0.GetLength(0);
			TActor _actor1 = TActors.Instance.Get_Actor(1);
			for( int i = 0; i < _cc; ++i ){
				
				int _actor_id = _ary0[i,0];
				int _message_no = _ary0[i,1];
				if( _actor_id == -1 ){

					// Text is hidden during the step so the move and door are seen unobstructed.
					// The one-second wait lets the move play before the door sound.
					_ins.Hiden_Text();

					_actor1.MoveTo( new Vector3( -0.64f, 0,0) );
					yield return new WaitForSeconds(1);

					THelper.PlaySound( Open_Door_AudioClip );
					_mapdoor.Open();

				}else{

					if( _actor_id == 0 ){
						_actor = null;
						TPlayer.Instance.Actor_Info.Display_Talk_Info();
					}else{
						
						_actor = TActors.Instance.Get_Actor( _actor_id );
						if( _actor != null ){
							_actor.Actor_Info.Display_Talk_Info();
						}
					}
					
					// Lines here come from event text set 1, not an actor's set.
					_ins.Display_Event_Text( 1, _message_no, TGameData.Instance.Player_Name );
					
					while( _ins.Wait_Text_Flag == true ){
						
						yield return null;
					}
					
					if( _actor != null ){
						_actor.Actor_Info.Hiden();
					}
					
					TPlayer.Instance.Actor_Info.Hiden();
				}
			}


		}else{
			_actor = TActors.Instance.Get_Actor(1);
			_ins.Display_Event_Text( 1, 11, TGameData.Instance.Player_Name );
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
		}

		// This handler closes the player's bubble at the end, not FActor's.
		_ins.Hiden(true);
		TPlayer.Instance.Actor_Info.Hiden();
	}

	// ----------------------------------
	public void Disp_Map17_Talk()
	{
		// Actors 2 and 3 share one coroutine.
		switch( FActor.Id ){
		case 2:
		case 3:
			StartCoroutine( OnCoroutine_Map17_Actor2_3() );
			break;
		case 4:
			StartCoroutine( OnCoroutine_Map17_Actor4() );
			break;
		case 5:
			StartCoroutine( OnCoroutine_Map17_Actor5() );
			break;
		case 6:
			StartCoroutine( OnCoroutine_Map17_Actor6() );
			break;
		}
	}

	IEnumerator OnCoroutine_Map17_Actor2_3()
	{
		TText_Plane _ins = TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();
		
		if( TGameData.Instance.Is_Spouse(2) ){
			
			THelper.PlayMusic("bgm/AKM026", 0.5f, 0.5f, true );
			
			_ins.Display_Actor_Text(2,2);
			while( _ins.Check_Disp_Text_End == true ){
				
				yield return null;
			}
			
			THelper.PlaySound( Talk_Menu_AudioClip );
			_ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(73), TText_Datas.Instance.Get_Menu_Text(49), null );
			while( _ins.Wait_Talk_Menu == true ){
				
				yield return null;
			}
			
			if( _ins.Talk_Menu_Ans == 0 ){

				THelper.PlaySound( Hotel_AudioClip );
				
				TText_Anime_Image.Instance.Show( TText_Anime_Image.TType.Hotel );
				yield return new WaitForSeconds(1.25f);
				
				TCircle_Mask.Instance.FaderIn( TPlayer.Instance.transform.position, 0.5f );
				yield return new WaitForSeconds(1);
				
				TGameData.Instance.HP = TGameData.Instance.Max_HP;
				TGameData.Instance.MP = TGameData.Instance.Max_MP;
				
				TCircle_Mask.Instance.FaderOut( TPlayer.Instance.transform.position, 0.5f, true );
				
				_ins.Display_Picture( 15, 1.0f );
				_ins.Display_Actor_Text(2,3,TGameData.Instance.Player_Name);
				
				TStatus_Plane.Instance.Update_HP();
				TStatus_Plane.Instance.Update_MP();
				
				while( _ins.Wait_Text_Flag == true ){
					
					yield return null;
				}
				
				_ins.Display_Actor_Text(2,4,TGameData.Instance.Player_Name);
				while( _ins.Wait_Text_Flag == true ){
					
					yield return null;
				}
				
				_ins.Hiden_Picture();
			}
			
		}else{
			
			_ins.Display_Actor_Text(2,1);
			while( _ins.Wait_Text_Flag == true ){
				
				yield return null;
			}
		}

		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}

	IEnumerator OnCoroutine_Map17_Actor4()
	{
		TText_Plane _ins = TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();
		
		if( TGameData.Instance.Is_Spouse(2) ){
			
			_ins.Display_Actor_Text(4,2);
			
		}else{
			
			_ins.Display_Actor_Text(4,1);
		}
		while( _ins.Wait_Text_Flag == true ){
			
			yield return null;
		}

		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}

	IEnumerator OnCoroutine_Map17_Actor5()
	{
		TText_Plane _ins = TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();
		
		if( TGameData.Instance.Is_Spouse(2) ){
			
			_ins.Display_Actor_Text(5,2);
			
		}else{
			
			_ins.Display_Actor_Text(5,1);
		}
		while( _ins.Wait_Text_Flag == true ){
			
			yield return null;
		}

		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}

	IEnumerator OnCoroutine_Map17_Actor6()
	{
		TText_Plane _ins = TText_Plane.Instance;
		FActor.Actor_Info.Display_Talk_Info();
		
		if( TGameData.Instance.Is_Spouse(2) ){
			
			_ins.Display_Actor_Text(6,2);
			
		}else{
			
			_ins.Display_Actor_Text(6,1);
		}
		while( _ins.Wait_Text_Flag == true ){
			
			yield return null;
		}

		_ins.Hiden(true);
		FActor.Actor_Info.Hiden();
	}   
}
