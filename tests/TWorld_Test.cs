/*
 * Plays world-side scenarios through the same harness: walking while poisoned or carrying
 * regeneration items, random and scripted fights, map-event puzzles, traps and area triggers. Each
 * test restarts a map with Start and a data setup, moves the player with timed holds, and judges
 * the result from Data, the Saw log, the player position and whether a panel's gameObject is
 * active. Press_Well and Well_Type both work on map 11's events. Well_Type reads the type live
 * from TMapEvents after each press.
 */
using UnityEngine;
using Xunit;

// Walking effects, fights, game over, map events and areas.
public class TWorld_Test : TGame_Test {
	bool Shown(MonoBehaviour _panel){
		return _panel.gameObject.activeSelf;
	}

	[Fact]
	public void Poison_Costs_HP_Per_5_Units_Walked_And_Kills_At_Zero(){
		// With poison 30 and HP 12, standing still costs nothing, 3 seconds of walking right costs
		// 5 (12 to 7), and walking further kills. Z on the game-over image restarts with HP 12 at
		// (10, 12).
		Start(3,10f,12f,_d=>{ _d.Poisoning=30; _d.HP=12; });
		Do("wait 3");
		Assert.Equal(12,Data.HP);
		Do("hold Right 3");
		Assert.Equal(7,Data.HP);
		Do("hold Right 6","wait 2");
		Assert.Equal(0,Data.HP);
		Assert.True(Saw("Player falls"));
		Assert.True(Shown(TGameOver_Image.Instance));
		Do("press Z","wait 2");
		Assert.False(Shown(TGameOver_Image.Instance));
		Assert.Equal(12,Data.HP);
		Assert.True(At(10f,12f));
	}

	[Fact]
	public void Poison_Damage_Is_Truncated_And_Counts_Poisoned_Steps_Only(){
		// Poison 5 over the same walk costs nothing, since the loss is truncated. Steps walked
		// while unpoisoned must not count once poison 30 is set again.
		Start(3,10f,12f,_d=>{ _d.Poisoning=5; });
		Do("hold Right 3");
		Assert.Equal(50,Data.HP);
		Data.Poisoning=0;
		Do("hold Left 6");
		Data.Poisoning=30;
		Do("wait 0.2");
		Assert.Equal(50,Data.HP);
	}

	[Fact]
	public void Item25_Regenerates_HP_Below_The_Maximum_Only(){
		// Item 25 adds 1 HP after 5.6 seconds of walking and shows an HP circle that is gone 2
		// seconds later; item 26 does the same for MP.
		Start(3,10f,12f,_d=>{ _d.Set_Item_CC(25,1); _d.HP=40; });
		Do("hold Right 5.6");
		Assert.Equal(41,Data.HP);
		Assert.True(GameObject.Find("HP_Circle_Image0")!=null);
		Do("wait 2");
		Assert.True(GameObject.Find("HP_Circle_Image0")==null);
		Start(3,10f,12f,_d=>{ _d.Set_Item_CC(26,1); _d.MP=5; });
		Do("hold Right 5.6");
		Assert.Equal(6,Data.MP);
		Assert.True(GameObject.Find("MP_Circle_Image0")!=null);
	}

	[Fact]
	public void Random_Fight_Won_Gives_The_Map_Back_And_Lost_Ends_The_Game(){
		Start(14,10f,12f);
		// Twelve seconds walking right on map 14 starts a fight with enemies 8 0 0. Z wins it and
		// brings back the map music, while X in the next fight loses and shows game over.
		Do("hold Right 12","wait 1");
		Assert.True(Saw("enemies 8 0 0"));
		Assert.True(Shown(TFights_Plane.Instance));
		Do("press Z","wait 1");
		Assert.True(Shown(TControl_Plane.Instance));
		Assert.True(Saw("music: bgm/map14"));
		Do("hold Right 12","wait 1","press X","wait 2");
		Assert.True(Shown(TGameOver_Image.Instance));
	}

	[Fact]
	public void Map0_Slab_Needs_Item21_And_Chest_Gives_Arms28(){
		Start(0,33.28f,32.96f);
		// Without item 21 the slab stays shut. With it, the item is used up, flag 22 becomes 1 and
		// flag 23 becomes -1. The chest at x=35.84 gives arms 28 and sets Get_Item28_Flag.
		Press_Z(3);
		Assert.True(Saw("It will not open without a key."));
		Start(0,33.28f,32.96f,_d=>_d.Set_Item_CC(21,1));
		Press_Z(5);
		Assert.Equal(0,Data.Get_Item_CC(21));
		Assert.Equal(1,Data.Get_Events_Flag(22));
		Assert.Equal(-1,Data.Get_Events_Flag(23));
		Start(0,35.84f,32.96f);
		Press_Z(5);
		Assert.Equal(1,Data.Get_Arms_CC(28));
		Assert.True(Data.Get_Item28_Flag);
		// Once done, the slab and the chest are left out of a loaded map.
		Start(0,33.28f,32.96f,_d=>{ _d.Set_Item_CC(21,1); _d.Set_Events_Flag(22,1); _d.Set_Events_Flag(23,1); });
		// Flag 23 stays at 1, and with Get_Item28_Flag already true no arms 28 is given.
		Press_Z(5);
		Assert.Equal(1,Data.Get_Events_Flag(23));
		Start(0,35.84f,32.96f,_d=>_d.Get_Item28_Flag=true);
		Press_Z(5);
		Assert.Equal(0,Data.Get_Arms_CC(28));
	}

	[Fact]
	public void Map5_Dial_Solved_Takes_Items_Failed_Poisons(){
		Start(5,20.48f,20.16f,_d=>{ _d.Set_Item_CC(27,1); _d.Set_Item_CC(28,1); });
		// Two Z presses open the dial window. Two more solve it, which uses item 27 and sets flag
		// 39 to 1 and flag 40 to -1. Answering with X instead fails and sets poison to 30.
		Do("press Z","wait 1","press Z","wait 1");
		Assert.True(Shown(TMoonSunTime_Window.Instance));
		Do("press Z","wait 1","press Z","wait 3");
		Assert.Equal(0,Data.Get_Item_CC(27));
		Assert.Equal(1,Data.Get_Events_Flag(39));
		Assert.Equal(-1,Data.Get_Events_Flag(40));
		Start(5,20.48f,20.16f);
		Do("press Z","wait 1","press Z","wait 1","press X","wait 1","press Z","wait 2");
		Assert.Equal(30,Data.Poisoning);
		// With flag 39 at 1, only the still-dial text is shown.
		Start(5,20.48f,20.16f,_d=>_d.Set_Events_Flag(39,1));
		Do("press Z","wait 1");
		Assert.True(Saw("The dial of moon and sun is still."));
	}

	// Presses well _id of map 11 and answers the menu with _keys.
	void Press_Well(int _id,params string[] _keys){
		// Wells stand 1.28 apart, starting at x=10.24, so well 3 is at x=12.80.
		TPlayer.Instance.Position=new Vector3(10.24f+1.28f*(_id-1),20.16f,0f);
		Do("press Z","wait 1");
		Do(_keys);
		Do("wait 2");
		// Z is pressed up to three times until the text panel closes, so the next well starts from
		// a clear screen.
		Press_Z_Until(()=>!TText_Plane.Instance.gameObject.activeSelf,3);
	}

	int Well_Type(int _id){
		return TMapEvents.Instance.MapEvent_List.Find(_e=>_e.Id==_id).Type;
	}

	[Fact]
	public void Wells_Pressed_In_Order_Open_The_Exit_And_A_Wrong_Order_Resets_All(){
		// Pressing well 3 right after well 1 gives the wrong-order text and leaves well 1 at type
		// 4. Pressing Down then Z on well 1 also keeps it at type 4.
		Start(11,10.24f,20.16f,_d=>_d.Set_Events_Flag(0,1));
		Press_Well(1,"press Z");
		Press_Well(3,"press Z");
		Assert.True(Saw("Wrong order!"));
		Assert.Equal(4,Well_Type(1));
		Press_Well(1,"press Z");
		Press_Well(1,"press Down","press Z");
		Assert.Equal(4,Well_Type(1));
		// All eight wells pressed in order turn well 8 to type 5, after which the exit at x=21.44
		// can be walked without falling.
		for(int i=1;i<=8;i++){
			Press_Well(i,"press Z");
		}
		Assert.Equal(5,Well_Type(8));
		TPlayer.Instance.Position=new Vector3(21.44f,20.48f,0f);
		Do("hold Right 1.5","wait 2");
		Assert.False(Saw("Player falls"));
	}

	[Fact]
	public void Wells_Exit_Kills_Before_All_Are_Marked(){
		// With no wells pressed, the same walk to the exit kills.
		Start(11,21.44f,20.48f);
		Do("hold Right 1.5","wait 2");
		Assert.True(Saw("Player falls"));
		Assert.True(Shown(TGameOver_Image.Instance));
	}

	[Fact]
	public void Map30_Altar_Fight_Won_Sets_Flags_Lost_Leaves_At_Once(){
		// Flag 29 at -1 starts the altar fight. Winning sets flag 29 to 1, flag 30 to -1 and
		// poison to 30, while losing leaves flag 29 at -1. With flag 48 at 2, the altar only gives
		// its silent text.
		Start(30,19.36f,23.20f,_d=>_d.Set_Events_Flag(29,-1));
		Press_Z_Until(()=>Shown(TFights_Plane.Instance),20);
		Do("press Z","wait 1");
		Press_Z_Until(()=>Data.Get_Events_Flag(29)==1,20);
		Assert.Equal(-1,Data.Get_Events_Flag(30));
		Assert.Equal(30,Data.Poisoning);
		Assert.True(Saw("Actor1 falls"));
		Start(30,19.36f,23.20f,_d=>_d.Set_Events_Flag(29,-1));
		Press_Z_Until(()=>Shown(TFights_Plane.Instance),20);
		Do("press X","wait 1");
		Assert.Equal(-1,Data.Get_Events_Flag(29));
		Start(30,19.36f,23.20f,_d=>_d.Set_Events_Flag(48,2));
		Do("press Z","wait 1");
		Assert.True(Saw("The altar is silent now."));
	}

	[Fact]
	public void Maze_Answers_Move_To_Their_Tags_And_Out(){
		Start(7,16f,8.64f);
		// The second answer (Down, Z) moves the player to (32, 8.64); from there, the first answer
		// moves them to (28.8, 18.88).
		Do("hold Up 0.8","wait 1","press Down","press Z","wait 3");
		Assert.True(At(32f,8.64f));
		Do("hold Up 0.8","wait 1","press Z","wait 3");
		Assert.True(At(28.8f,18.88f));
	}

	[Fact]
	public void Traps_On_Maps_8_And_39_Kill_Unless_Item16_Is_Held(){
		// Holding item 16 keeps the map 8 trap from killing; without it, the map 39 trap shows
		// game over.
		Start(8,20.48f,19.84f,_d=>_d.Set_Item_CC(16,1));
		Do("hold Up 0.5","wait 2");
		Assert.False(Saw("Player falls"));
		Start(39,24.32f,19.84f);
		Do("hold Up 0.5","wait 2");
		Assert.True(Saw("Player falls"));
		Assert.True(Shown(TGameOver_Image.Instance));
	}

	[Fact]
	public void Lake_Raises_The_Island_Once_Flag31_Is_Set(){
		// Before flag 31 is set the lake gives its waiting text; once it is set, the talk sets
		// Map12_Lake_Flag.
		Start(12,20.48f,14.72f);
		Do("hold Up 0.5","wait 1");
		Assert.True(Saw("Nothing can be done yet."));
		Start(12,20.48f,14.72f,_d=>_d.Set_Events_Flag(31,1));
		Do("hold Up 0.5","wait 1","press Z","wait 1","press Z","wait 3","press Z","wait 1");
		Assert.True(Data.Map12_Lake_Flag);
		Assert.True(Saw("An island rose out of the lake!"));
	}

	[Fact]
	public void Event28_Fight_Won_Ends_Short_And_Lost_Goes_On_To_Map52(){
		// Winning the event-28 fight sets flag 28 to 1 and flag 29 to -1 and stays on map 12.
		// Losing goes on until map 52 is reached.
		Start(12,5.12f,24.0f,_d=>_d.Set_Events_Flag(28,-1));
		Do("hold Up 0.5");
		Press_Z_Until(()=>Shown(TFights_Plane.Instance),20);
		Do("press Z","wait 1");
		Press_Z_Until(()=>Data.Get_Events_Flag(28)==1,30);
		Assert.Equal(-1,Data.Get_Events_Flag(29));
		Assert.Equal(12,Data.MapNo);
		Start(12,5.12f,24.0f,_d=>_d.Set_Events_Flag(28,-1));
		Do("hold Up 0.5");
		Press_Z_Until(()=>Shown(TFights_Plane.Instance),20);
		Do("press X","wait 1");
		Press_Z_Until(()=>Data.MapNo==52,20);
		Assert.Equal(52,Data.MapNo);
	}

	[Fact]
	public void Event31_Plays_And_Sets_Its_Flags(){
		// Event 31 must end with flag 31 at 1 and flags 39 and 32 at -1.
		Start(12,7.04f,24.0f,_d=>_d.Set_Events_Flag(31,-1));
		Do("hold Up 0.5");
		Press_Z_Until(()=>Data.Get_Events_Flag(31)==1,30);
		Assert.Equal(-1,Data.Get_Events_Flag(39));
		Assert.Equal(-1,Data.Get_Events_Flag(32));
	}

	[Fact]
	public void Bridge_And_Jumps_And_Map40_Text(){
		// Map 38's step sets Map38_Lake_Flag, map 37's talk jumps to map 36, map 42 leads to map
		// 37, and map 40 shows the altar text.
		Start(38,24.32f,19.84f);
		Do("hold Up 0.5","wait 2");
		Assert.True(Data.Map38_Lake_Flag);
		Start(37,24.32f,19.84f);
		Do("hold Up 0.5","wait 1","press Z","wait 1","press Z","wait 5");
		Assert.Equal(36,Data.MapNo);
		Start(42,24.32f,19.84f);
		Do("hold Up 0.5");
		Press_Z_Until(()=>Data.MapNo==37,8);
		Assert.Equal(37,Data.MapNo);
		Start(40,24.32f,19.84f);
		Do("hold Up 0.5","wait 2");
		Assert.True(Saw("stands on an old altar."));
	}

	[Fact]
	public void Event55_Lets_The_Charm_Bearer_Pass_And_Kills_Who_Leaves(){
		// With item 30, two Z presses set flag 55 to 1. Answering X sends the player to map 0 at
		// (7.68, 26.88). Walking down out of the area after Z kills.
		Start(36,24.32f,19.84f,_d=>{ _d.Set_Events_Flag(55,-1); _d.Set_Item_CC(30,1); });
		Do("hold Up 0.5","wait 1","press Z","wait 1","press Z","wait 1");
		Assert.Equal(1,Data.Get_Events_Flag(55));
		Start(36,24.32f,19.84f,_d=>_d.Set_Events_Flag(55,-1));
		Do("hold Up 0.5","wait 1","press X","wait 1","press Z","wait 4");
		Assert.Equal(0,Data.MapNo);
		Assert.True(At(7.68f,26.88f));
		Start(36,24.32f,19.84f,_d=>_d.Set_Events_Flag(55,-1));
		Do("hold Up 0.5","wait 1","press Z","wait 1","hold Down 1","wait 3");
		Assert.True(Saw("Player falls"));
		// Before event 54 the area does nothing.
		Start(36,23.5f,20.48f);
		Do("hold Right 0.6","wait 4");
		Assert.False(Saw("Player falls"));
	}

	[Fact]
	public void In_MapArea_Type_Holds_While_The_Player_Stands_Inside(){
		// Area type 1 reads false at the start and true only after 0.3 seconds walking up, while
		// type 2 stays false.
		Start(8,20.48f,19.84f,_d=>_d.Set_Item_CC(16,1));
		Assert.False(TMap_Manger.Instance.Check_In_MapArea_Type(1));
		Do("hold Up 0.3");
		Assert.True(TMap_Manger.Instance.Check_In_MapArea_Type(1));
		Assert.False(TMap_Manger.Instance.Check_In_MapArea_Type(2));
	}
}
