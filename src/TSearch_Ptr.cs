using UnityEngine;

// The pointer over something the player can search.
public class TSearch_Ptr : MonoBehaviour {
	static TSearch_Ptr FInstance = null;

	public static TSearch_Ptr Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TSearch_Ptr>("Search_Ptr",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Hiden(){
		gameObject.SetActive(false);
	}
}
