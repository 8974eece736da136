// An entry of the item list (TItems_Image): the item or arms id, its name and its price.
public class TItem_Info_Base {
	public int Id;
	public string Name;
	public int Gold;

	// Whether the player can have it; to buy, the gold must be enough.
	public virtual bool Can_Have(){
		return Gold<=TGameData.Instance.Gold;
	}
}
