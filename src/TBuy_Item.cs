// An item to buy in the item shop (Gold: its price).
public class TBuy_Item : TItem_Info_Base {
}
