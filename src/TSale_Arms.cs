// Held arms or armor to sell (Gold: half its price).
public class TSale_Arms : TItem_Info_Base {
	// Neither one worth nothing nor the only one of the arms or armor worn can be sold.
	public override bool Can_Have(){
		bool _used=(TGameData.Instance.Used_Arms==Id||TGameData.Instance.Used_Armor==Id)&&TGameData.Instance.Get_Arms_CC(Id)==1;
		return Gold>0&&!_used;
	}
}
