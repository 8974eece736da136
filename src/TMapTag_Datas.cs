// Looks up the tags (warp spots) of the maps in the game data.
public class TMapTag_Datas {
	static TMapTag_Datas FInstance=null;

	public static TMapTag_Datas Instance{
		get{
			if(FInstance==null){
				FInstance=new TMapTag_Datas();
			}
			return FInstance;
		}
	}
	//-----取得標籤:沒有時null-----
	public TMapTag_Data Get(int _mapNo,int _tagId){
		TMap_Data _map=TGameData.Instance.Get_Map_Data(_mapNo);
		if(_map==null){
			return null;
		}
		foreach(TMapTag_Data _tag in _map.Tags){
			if(_tag.Id==_tagId){
				return _tag;
			}
		}
		return null;
	}
}
