/*
 * Drives whole-game scenarios through the shared harness. Each test calls Start with a map number,
 * a player position and an optional setup of the game data, then feeds scripted input strings to
 * Do. It then checks Data, panel visibility, written files or the log searched by Saw. Town talks
 * on map 10 go through Talk_Map10, which works out the actor's position from its id, so each shop
 * test begins from a fresh start. Gold held on the server is global state in TGame_Server, so the
 * gold test clears it before setting a second slot.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Held gold, shops, talks, item and move use, saving and loading.
public class TTexts_Test : TGame_Test {
	// Starts beside actor _id of map 10 (actors stand at (1.92*id, 33.28)) and talks to it.
	void Talk_Map10(int _id,System.Action<TGameData> _set=null){
		// The player is put at x=1.92*_id and y=32.96, which is 0.32 below the actor row at 33.28,
		// so the talk reaches the actor standing there; for _id 14 that is x=26.88.
		Start(10,1.92f*_id,32.96f,_set);
		Do("press Z","wait 1");
	}

	[Fact]
	public void Held_Gold_Of_The_Loaded_Slot_Is_Added_When_The_Toast_Closes(){
		// Only slot 0 holds gold on the server. The player starts with 100, and the held 500 is
		// added only after the toast has been shown, which the 6-second wait covers: 100+500=600.
		TGame_Server.Set_Gold(0,500);
		Start(14,10f,12f);
		Assert.True(Saw("The server holds 500 gold for you."));
		Assert.Equal(100,Data.Gold);
		Do("wait 6");
		Assert.Equal(600,Data.Gold);
		TGame_Server.Clear();
		// Clearing first keeps the slot-0 gold from carrying over. Gold held for slot 1 must not
		// be added while slot 0 is loaded, so the total stays at 100.
		TGame_Server.Set_Gold(1,500);
		Start(14,10f,12f);
		Do("wait 6");
		Assert.Equal(100,Data.Gold);
	}

	[Fact]
	public void Record_Shop_Saves_In_The_Chosen_Slot_And_Asks_Again_When_Cancelled(){
		Talk_Map10(14);
		Assert.True(Saw("再累積20點經驗就可升級!"));
		// Z passes the experience text and X cancels the slot question; the shop menu must then be
		// waiting again, not closed.
		Do("press Z","wait 1","press X","wait 1");
		Assert.True(TText_Plane.Instance.Wait_Shop_Menu_Flag);
		// Down moves the cursor to the second slot, which is slot 1, and save1.xml must appear
		// under persistentDataPath.
		Do("press Z","wait 1","press Down","press Z","wait 2");
		Assert.Equal(1,Data.Slot);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath,"save1.xml")));
		Press_Z(1);
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
		// With Exp set to 30, the record keeper gives a different line from the one above, and
		// cancelling gives a third line.
		Talk_Map10(14,_d=>_d.Exp=30);
		Assert.True(Saw("已經可以升級了!"));
		Do("press X","wait 1");
		Assert.True(Saw("繼續攻略吧!"));
	}

	[Fact]
	public void Hotel_Refills_HP_And_MP_For_Its_Price_And_Refuses_Too_Little_Gold(){
		// HP 5 and MP 1 are refilled to their maxima of 50 and 10 for a price of 10 gold:
		// 100-10=90.
		Talk_Map10(15,_d=>{ _d.HP=5; _d.MP=1; });
		Do("press Z","wait 4");
		Assert.Equal(50,Data.HP);
		Assert.Equal(10,Data.MP);
		Assert.Equal(90,Data.Gold);
		// With 9 gold, one short of the price, the refusal text shows and neither HP nor gold
		// changes.
		Talk_Map10(15,_d=>{ _d.HP=5; _d.Gold=9; });
		Do("press Z","wait 1");
		Assert.True(Saw("真抱歉本宿"));
		Assert.Equal(5,Data.HP);
		Assert.Equal(9,Data.Gold);
	}

	[Fact]
	public void Item_Shop_Buys_Sells_And_Has_Nothing_To_Buy_From_An_Empty_Bag(){
		Talk_Map10(16);
		Do("press Down","press Z","wait 1");
		Assert.True(Saw("装备严唳"));
		// Buying item 1 costs 20 (100 to 80), and the status panel must show the new gold.
		Do("press Z","wait 1","press Z","wait 1","press Z","wait 3");
		Assert.Equal(1,Data.Get_Item_CC(1));
		Assert.Equal(80,Data.Gold);
		Assert.True(Saw("Status_Plane: HP 50/50 / MP 10/10 / Gold 80"));
		// Selling the same item brings back 10, half the price it was bought for, so gold goes
		// from 80 to 90 and the bag is empty again.
		Do("press X","wait 1","press Down","press Z","wait 1","press Z","wait 3");
		Assert.Equal(0,Data.Get_Item_CC(1));
		Assert.Equal(90,Data.Gold);
		// Leaving the shop ends with a closing text, after which the control panel is active
		// again.
		Do("press X","wait 1","press X","wait 1","press Z","wait 1");
		Assert.True(Saw("要再次使用請贊助"));
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void Arms_Shop_Sells_A_Spare_But_Not_The_Only_Equipped_Arms(){
		Talk_Map10(17);
		// The player already holds one arms 1, so buying another for 40 makes two: 100-40=60.
		Do("press Z","wait 1","press Z","wait 3","press X","wait 1");
		Assert.Equal(2,Data.Get_Arms_CC(1));
		Assert.Equal(60,Data.Gold);
		// Selling one brings back 20 (60 to 80). The second sale is refused with the error sound,
		// because the only copy left is equipped.
		Do("press Down","press Z","wait 1","press Z","wait 3");
		Assert.Equal(1,Data.Get_Arms_CC(1));
		Assert.Equal(80,Data.Gold);
		Assert.True(Saw("sound: se/Used_Error_AudioClip"));
		Assert.True(Saw("此武武器"));
		// Dismissing the refusal keeps the count at 1 and leaves the items image open.
		Do("press Z","wait 1");
		Assert.Equal(1,Data.Get_Arms_CC(1));
		Assert.True(TItems_Image.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void Boatmen_Take_Their_Fare_And_Ride_Or_Refuse_Too_Little_Gold(){
		// This ride costs 20 (100 to 80) and ends at (13.106, 25.137) with control handed back.
		Start(10,18.223f,27.677f);
		Do("press Z","wait 1","press Z","wait 1","press Z","wait 6");
		Assert.Equal(80,Data.Gold);
		Assert.True(At(13.106f,25.137f));
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
		// With 49 gold the fare is refused, the gold is untouched, and the player stays where the
		// talk began.
		Start(10,17.801f,27.23f,_d=>_d.Gold=49);
		Do("press Z","wait 1","press Z","wait 1");
		Assert.True(Saw("Sorry, you don't have enough gold."));
		Assert.Equal(49,Data.Gold);
		Do("press Z","wait 1");
		Assert.True(At(17.801f,27.23f));
		// The nearest boatman is talked to, not the first in reach.
		Start(10,18.0f,27.6f);
		Do("press Z","wait 1");
		// From this spot, actor 13's info and its 50-gold quote are expected.
		Assert.True(Saw("Actor13_Info"));
		Assert.True(Saw("50 gold."));
	}

	[Fact]
	public void Talks_Follow_Their_Flags_And_Markers(){
		// Flag 45 at 1 selects actor 1's warning line.
		Start(1,20.48f,20.16f,_d=>_d.Set_Events_Flag(45,1));
		Do("press Z","wait 1");
		Assert.True(Saw("Actor1_Info: ..."));
		Assert.True(Saw("Text_Plane: Mind the wolves in the woods."));
		// Five flags set to 1, plus flag 28 at -1, select a two-page talk in which the player also
		// answers.
		Start(12,22.40f,25.28f,_d=>{ foreach(int _f in new int[]{27,30,49,52,54}){ _d.Set_Events_Flag(_f,1); } _d.Set_Events_Flag(28,-1); });
		Do("press Z","wait 1","press Z","wait 1");
		Assert.True(Saw("Text_Plane: It happened by the southern shore."));
		Assert.True(Saw("Player_Info: ..."));
		Assert.True(Saw("Text_Plane: I'll go and look."));
		// The spouse flag alone switches the map 17 greeting.
		Start(17,14.08f,20.16f,_d=>_d.Add_Spouse_Flag(2));
		Do("press Z","wait 1");
		Assert.True(Saw("Text_Plane: Ah! Welcome back, my son."));
	}

	[Fact]
	public void Map13_Guard_Steps_Aside_And_Opens_Door1(){
		Start(13,20.48f,20.16f);
		// Four Z presses run the guard's talk, after which door 1 is hidden; one more Z gives the
		// warning about the road.
		Press_Z(4);
		Do("wait 2");
		Assert.True(Saw("Text_Plane: You look honest enough. Go ahead."));
		Assert.False(TMapDoors.Instance.Get_Door(1).gameObject.activeSelf);
		Press_Z(1);
		Assert.True(Saw("Text_Plane: The road beyond is dangerous. Be careful."));
	}

	[Fact]
	public void Items_Heal_Cure_And_Raise_MP(){
		// Item 1 heals 16 (10 to 26) and is used up. Item 2 clears poison. Item 10 raises Max_MP
		// from 10 into 20..29 and fills MP to it. Item 4 fills HP to 50. Item 3 at full HP gives
		// the refusal text.
		Start(14,10f,12f,_d=>{ _d.HP=10; _d.Poisoning=30; _d.Set_Item_CC(1,1); _d.Set_Item_CC(2,1); _d.Set_Item_CC(10,1); });
		Do("call OnRpg_Used_Item 1","wait 2");
		Assert.Equal(26,Data.HP);
		Assert.Equal(0,Data.Get_Item_CC(1));
		Do("press Z","wait 1","call OnRpg_Used_Item 2","wait 2");
		Assert.Equal(0,Data.Poisoning);
		Do("press Z","wait 1","call OnRpg_Used_Item 10","wait 2");
		Assert.InRange(Data.Max_MP,20,29);
		Assert.Equal(Data.Max_MP,Data.MP);
		Do("press Z","wait 1","call OnRpg_Used_Item 4","wait 2");
		Assert.Equal(50,Data.HP);
		Do("press Z","wait 1","call OnRpg_Used_Item 3","wait 2");
		Assert.True(Saw("HP is full."));
		Do("press Z","wait 1");
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void Moves_Heal_And_Cure(){
		// The moves mirror the items: move 1 heals 16, move 3 fills HP, move 4 clears poison, and
		// move 12 is refused at full HP.
		Start(14,10f,12f,_d=>{ _d.HP=10; _d.Poisoning=30; });
		Do("call OnRpg_Used_Moves 1","wait 2","press Z","wait 1");
		Assert.Equal(26,Data.HP);
		Do("call OnRpg_Used_Moves 3","wait 2","press Z","wait 1");
		Assert.Equal(50,Data.HP);
		Do("call OnRpg_Used_Moves 4","wait 2","press Z","wait 1");
		Assert.Equal(0,Data.Poisoning);
		Do("call OnRpg_Used_Moves 12","wait 2");
		Assert.True(Saw("HP is full."));
	}

	[Fact]
	public void Save_And_Load_Restore_Map_Position_Values_And_Flags(){
		Start(14,10f,12f,_d=>{ _d.Gold=321; _d.Set_Item_CC(3,2); _d.Set_Events_Flag(40,7); });
		// Holding Right 1 moves the player from x=10 to x=12 before saving, so the position after
		// loading shows that it came from the file.
		Do("hold Right 1","call OnGame_Save 1","wait 2");
		Assert.True(Saw("Used_Items_Image: Game saved."));
		// Zeroing the values and running Test_Event 0 before loading means every checked value
		// must come from slot 1.
		Data.Gold=0;
		Data.Set_Item_CC(3,0);
		Data.Set_Events_Flag(40,0);
		Do("call Test_Event 0","wait 3","call OnGame_Load 1","wait 3");
		Assert.Equal(14,Data.MapNo);
		Assert.Equal(321,Data.Gold);
		Assert.Equal(2,Data.Get_Item_CC(3));
		Assert.Equal(7,Data.Get_Events_Flag(40));
		Assert.True(At(12f,12f));
		// Loading slot 1 also sends a gold request for that slot.
		Assert.True(Saw("gold request: slot 1"));
	}

	[Fact]
	public void Text_Format_Takes_Arguments_In_Order_And_Hash_As_The_Last(){
		// {0} takes the first argument and # takes the last, while [b], [n] and [br] each become a
		// newline, with or without arguments.
		Assert.Equal("Lin has 5 gold\nok",TText_Datas.Format_Text("{0} has # gold[b]ok","Lin","5"));
		Assert.Equal("a\nb\nc",TText_Datas.Format_Text("a[n]b[br]c"));
	}
}
