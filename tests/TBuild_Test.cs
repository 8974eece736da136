/*
 * Runs the whole game through the shared test helpers and checks a new game and a started save,
 * the Escape key's back window, music picked by map and flag, the switch between maps 34 and 35,
 * and random fights. Each test starts on a chosen map and position with chosen save values, drives
 * keys and waits with Do, then asserts on lines found by Saw and on the shared Data values. The
 * exact text of those printed lines is therefore part of what these tests pin down.
 */
using UnityEngine;
using Xunit;

// Start-up, the back key, map music and the rules Builder_Map rests on.
public class TBuild_Test : TGame_Test {
	[Fact]
	public void New_Game_Starts_On_Map2_With_The_Opening_Event(){
		Start();
		Assert.True(Saw("Busy_Window: Connecting..."));
		Assert.True(Saw("server: login ok"));
		Assert.True(Saw("MapName: Maze 1"));
		Assert.True(Saw("music: bgm/map2"));
		Assert.True(Saw("gold request: slot 0"));
		Assert.Equal(2,Data.MapNo);
		Assert.Equal(1,Data.Level);
		// Flag 0 is still -1 on a new game. The save test sets it to 1, and so gets no Text_Plane
		// line and has control at once.
		Assert.Equal(-1,Data.Get_Events_Flag(0));
		Assert.True(Data.Maps_Flag[2]);
		Assert.False(TControl_Plane.Instance.gameObject.activeSelf);
		// Two Z presses, each followed by a one-second wait, page through the opening text. After
		// that the text panel must be closed, the control panel shown and the busy window hidden.
		Do("press Z","wait 1","press Z","wait 1");
		Assert.True(Saw("Text_Plane: I had better look around."));
		Assert.False(TText_Plane.Instance.gameObject.activeSelf);
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
		Assert.False(TBusy_Window.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void A_Save_Starts_At_Its_Map_Position_And_Values(){
		Start(14,10f,12f,_d=>{ _d.Gold=345; _d.Set_Events_Flag(0,1); });
		Assert.Equal(14,Data.MapNo);
		Assert.Equal(345,Data.Gold);
		// This compares with Vector3 ==, which counts near-equal positions as equal, so small
		// float drift in placing the player does not fail it.
		Assert.Equal(new Vector3(10f,12f,0f),TPlayer.Instance.Position);
		Assert.False(Saw("Text_Plane:"));
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void Back_Key_Opens_The_Back_Window_Only_With_No_Panel_Open(){
		Start(14,10f,12f);
		Do("press Escape");
		Assert.True(TBack_Window.Instance.gameObject.activeSelf);
		Do("press X");
		Assert.False(TBack_Window.Instance.gameObject.activeSelf);
		// With the shop panel shown, Escape must leave the back window closed. Once the shop is
		// hidden, Escape opens it again, and Z there must end in Application.Quit, the only shown
		// code that sets Host.Quitting.
		TShop_Plane.Instance.Show();
		Do("press Escape");
		Assert.False(TBack_Window.Instance.gameObject.activeSelf);
		TShop_Plane.Instance.Hiden();
		Do("press Escape","press Z");
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void Map17_Plays_Track5_Until_Flag12_Is_Set(){
		Start(17,10f,12f);
		Assert.True(Saw("music: bgm/map5"));
		// The second start sets flag 12, which must switch the map 17 track from bgm/map5 to
		// bgm/map17.
		Start(17,10f,12f,_d=>_d.Set_Events_Flag(12,1));
		Assert.True(Saw("music: bgm/map17"));
	}

	[Fact]
	public void Maps34_And_35_Are_Chosen_By_Flag53(){
		// Asking for map 35 with flag 53 at -1 lands on 34, and asking for 34 with the flag at 1
		// lands on 35. The flag, not the requested number, picks between the two.
		Start(35,10f,12f,_d=>_d.Set_Events_Flag(53,-1));
		Assert.Equal(34,Data.MapNo);
		Start(34,10f,12f,_d=>_d.Set_Events_Flag(53,1));
		Assert.Equal(35,Data.MapNo);
	}

	[Fact]
	public void A_Map_Whose_Flag_Is_Set_Has_No_Random_Fights(){
		// With flag 2 set, the same walk right and up on map 13 must end with no fight. Without
		// the flag, the walk must end with the fights panel open.
		Start(13,10f,12f,_d=>_d.Set_Events_Flag(2,1));
		Do("hold Right 8","hold Up 8","wait 1");
		Assert.False(TFights_Plane.Instance.gameObject.activeSelf);
		Start(13,10f,12f);
		Do("hold Right 8","hold Up 8","wait 1");
		Assert.True(TFights_Plane.Instance.gameObject.activeSelf);
	}
}
