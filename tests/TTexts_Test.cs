using System.IO;
using UnityEngine;
using Xunit;

// Texts issue: held gold, shops, talks, item and move use, saving and loading.
public class TTexts_Test : TGame_Test {
	// Starts beside actor _id of map 10 (actors stand at (1.92*id, 33.28)) and talks to it.
	void Talk_Map10(int _id,System.Action<TGameData> _set=null){
		Start(10,1.92f*_id,32.96f,_set);
		Do("press Z","wait 1");
	}

	[Fact]
	public void Held_Gold_Of_The_Loaded_Slot_Is_Added_When_The_Toast_Closes(){
		TGame_Server.Set_Gold(0,500);
		Start(14,10f,12f);
		Assert.True(Saw("The server holds 500 gold for you."));
		Assert.Equal(100,Data.Gold);
		Do("wait 6");
		Assert.Equal(600,Data.Gold);
		TGame_Server.Clear();
		TGame_Server.Set_Gold(1,500);
		Start(14,10f,12f);
		Do("wait 6");
		Assert.Equal(100,Data.Gold);
	}

	[Fact]
	public void Record_Shop_Saves_In_The_Chosen_Slot_And_Asks_Again_When_Cancelled(){
		Talk_Map10(14);
		Assert.True(Saw("再累積20點經驗就可升級!"));
		Do("press Z","wait 1","press X","wait 1");
		Assert.True(TText_Plane.Instance.Wait_Shop_Menu_Flag);
		Do("press Z","wait 1","press Down","press Z","wait 2");
		Assert.Equal(1,Data.Slot);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath,"save1.xml")));
		Press_Z(1);
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
		Talk_Map10(14,_d=>_d.Exp=30);
		Assert.True(Saw("已經可以升級了!"));
		Do("press X","wait 1");
		Assert.True(Saw("繼續攻略吧!"));
	}

	[Fact]
	public void Hotel_Refills_HP_And_MP_For_Its_Price_And_Refuses_Too_Little_Gold(){
		Talk_Map10(15,_d=>{ _d.HP=5; _d.MP=1; });
		Do("press Z","wait 4");
		Assert.Equal(50,Data.HP);
		Assert.Equal(10,Data.MP);
		Assert.Equal(90,Data.Gold);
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
		Do("press Z","wait 1","press Z","wait 1","press Z","wait 3");
		Assert.Equal(1,Data.Get_Item_CC(1));
		Assert.Equal(80,Data.Gold);
		Do("press X","wait 1","press Down","press Z","wait 1","press Z","wait 3");
		Assert.Equal(0,Data.Get_Item_CC(1));
		Assert.Equal(90,Data.Gold);
		Do("press X","wait 1","press X","wait 1","press Z","wait 1");
		Assert.True(Saw("要再次使用請贊助"));
		Assert.True(TControl_Plane.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void Arms_Shop_Sells_A_Spare_But_Not_The_Only_Equipped_Arms(){
		Talk_Map10(17);
		Do("press Z","wait 1","press Z","wait 3","press X","wait 1");
		Assert.Equal(2,Data.Get_Arms_CC(1));
		Assert.Equal(60,Data.Gold);
		Do("press Down","press Z","wait 1","press Z","wait 3");
		Assert.Equal(1,Data.Get_Arms_CC(1));
		Assert.Equal(80,Data.Gold);
		Assert.True(Saw("sound: se/Used_Error_AudioClip"));
		Assert.True(Saw("此武武器"));
		Do("press Z","wait 1");
		Assert.Equal(1,Data.Get_Arms_CC(1));
		Assert.True(TItems_Image.Instance.gameObject.activeSelf);
	}
}
