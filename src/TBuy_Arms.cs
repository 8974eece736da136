// Arms or armor to buy in the arms shop (Gold: its price).
public class TBuy_Arms : TItem_Info_Base {
}
