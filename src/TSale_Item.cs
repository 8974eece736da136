// A held item to sell (Gold: half its price).
public class TSale_Item : TItem_Info_Base {
	// An item worth nothing can't be sold.
	public override bool Can_Have(){
		return Gold>0;
	}
}
