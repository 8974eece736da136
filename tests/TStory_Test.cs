/*
 * Runs story scenarios through the shared test helpers: the maze and return warp items, the tags
 * from Get_Map_Tag and the place from Get_Map0_XY, the event warp, and talk events that move event
 * flags from -1 to 1 or further. Each test starts on a given map and position with chosen flags,
 * then checks Data.MapNo, the player's place through At, the flags and the printed lines.
 */
using UnityEngine;
using Xunit;

// Warps, the event warp and the story events.
public class TStory_Test : TGame_Test {
	[Fact]
	public void Maze_Warp_Moves_To_The_Maze_Tag_On_Map0_Or_Starts_Nothing(){
		Start(12,10f,12f);
		TUsed_Items_Plane.Instance.Show();
		// Used with 3, the maze warp item leaves the panel open and plays no sound. With 12, it
		// closes the panel and plays the se/Item9_24 clip, and after wait 12 the player must be on
		// map 0 at (4.48, 1.28).
		Do("call OnGame_Used_Item9_or_24 3","wait 1");
		Assert.True(TUsed_Items_Plane.Instance.gameObject.activeSelf);
		Assert.False(Saw("sound: se/Item9_24_AudioClip"));
		Do("call OnGame_Used_Item9_or_24 12");
		Assert.False(TUsed_Items_Plane.Instance.gameObject.activeSelf);
		Assert.True(Saw("sound: se/Item9_24_AudioClip"));
		Do("wait 12");
		Assert.Equal(0,Data.MapNo);
		Assert.True(At(4.48f,1.28f));
	}

	[Fact]
	public void Return_Warp_Takes_The_Tag_Of_The_Current_Map_Or_The_Given_Place(){
		Start(22,21f,5f);
		// On map 22 at (21, 5) the tag is 57, while moving the player to x 20.48 gives 60. So the
		// tag depends on the position within a map, not only on the map number.
		Assert.Equal(57,TMap_Manger.Instance.Get_Map_Tag());
		TPlayer.Instance.Position=new Vector3(20.48f,5f,0f);
		Assert.Equal(60,TMap_Manger.Instance.Get_Map_Tag());
		Start(33,5f,20.5f);
		Assert.Equal(72,TMap_Manger.Instance.Get_Map_Tag());
		// With no arguments, the return warp goes from the tag 72 spot to map 0 at (7.68, 23.68).
		// With a map, x, y and two more values, it goes to map 10 at the given (18.2, 27.9).
		Do("call OnGame_Used_Item7_or_20","wait 12");
		Assert.Equal(0,Data.MapNo);
		Assert.True(At(7.68f,23.68f));
		Do("call OnGame_Used_Item7_or_20 10 18.2 27.9 0 4","wait 12");
		Assert.Equal(10,Data.MapNo);
		Assert.True(At(18.2f,27.9f));
	}

	[Fact]
	public void Map0_XY_Is_The_Player_On_Map0_Else_The_Maze_Tag(){
		Start(0,5f,6f);
		Do("call Get_Map0_XY");
		// The expected text is Vector3.ToString with two decimals, so (5, 6) on map 0 reads
		// "(5.00, 6.00, 0.00)". Off map 0 the result is the maze tag's place, whatever the
		// player's (5, 6).
		Assert.True(Saw("= (5.00, 6.00, 0.00)"));
		Start(10,5f,6f);
		Do("call Get_Map0_XY");
		Assert.True(Saw("= (23.68, 10.88, 0.00)"));
	}

	[Fact]
	public void Event_Warp_Moves_To_The_Row(){
		Start(3,5f,6f);
		// Test_Event 4 started on map 3 must leave the player on map 14 at (19.36, 30.24) after
		// wait 3.
		Do("call Test_Event 4","wait 3");
		Assert.Equal(14,Data.MapNo);
		Assert.True(At(19.36f,30.24f));
	}

	[Fact]
	public void Map12_Elder_Chain_Advances_One_Event_A_Talk(){
		// Flag 27 at -1 marks the first elder event as not yet done. Four Z presses play it,
		// setting 27 to 1 while 28 stays -1, so one talk moves the chain by exactly one event.
		Start(12,22.40f,25.28f,_d=>_d.Set_Events_Flag(27,-1));
		Do("press Z","wait 1");
		Assert.True(Saw("Actor10_Info: ..."));
		Press_Z(4);
		Assert.Equal(1,Data.Get_Events_Flag(27));
		Assert.Equal(-1,Data.Get_Events_Flag(28));
		Do("press Z","wait 1");
		Assert.True(Saw("Text_Plane: It happened by the southern shore."));
		// Each of flags 49, 52 and 54 is tried from a fresh start with 27 and 30 already done. Z
		// is pressed through Press_Z_Until with a limit of 6 until that flag reads 1, and the next
		// flag (50, 53 or 55) must still be -1.
		foreach(int _f in new int[]{49,52,54}){
			Start(12,22.40f,25.28f,_d=>{ _d.Set_Events_Flag(27,1); _d.Set_Events_Flag(30,1); _d.Set_Events_Flag(_f,-1); });
			Press_Z_Until(()=>Data.Get_Events_Flag(_f)==1,6);
			Assert.Equal(-1,Data.Get_Events_Flag(_f+1));
		}
	}

	[Fact]
	public void Talk_Events_Set_Their_Own_Flag(){
		// Map 1 flag 45 and map 10 flag 15 start at -1, and four Z presses at these spots must set
		// each to 1. A further talk on map 10 must then give the line for the finished event.
		Start(1,20.48f,20.16f,_d=>_d.Set_Events_Flag(45,-1));
		Press_Z(4);
		Assert.Equal(1,Data.Get_Events_Flag(45));
		Start(10,3.84f,32.96f,_d=>_d.Set_Events_Flag(15,-1));
		Press_Z(4);
		Assert.Equal(1,Data.Get_Events_Flag(15));
		Do("press Z","wait 1");
		Assert.True(Saw("Text_Plane: The inn is to the east."));
	}

	[Fact]
	public void Map30_Altar_Plays_Event48_Then_48_1_With_The_Player_Marker(){
		// With flag 29 done and 48 at -1, the first four presses move 48 to 1 and show a
		// Player_Info line. Four more presses move it to 2, the 48_1 step.
		Start(30,19.36f,23.20f,_d=>{ _d.Set_Events_Flag(29,1); _d.Set_Events_Flag(48,-1); });
		Press_Z(4);
		Assert.Equal(1,Data.Get_Events_Flag(48));
		Assert.True(Saw("Player_Info: ..."));
		Press_Z(4);
		Assert.Equal(2,Data.Get_Events_Flag(48));
	}
}
