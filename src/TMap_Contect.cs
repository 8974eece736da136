using UnityEngine;
using UnityEngine.UI;

// The map's UI: fades for menus and windows, and holds the exp booster image.
public class TMap_Contect : MonoBehaviour {
	static TMap_Contect FInstance = null;
	Text FText = null;
	public Image Exp_Booster_Image = null;

	public static TMap_Contect Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMap_Contect>("Map_Contect",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
		// The scene has no booster image, so it is made here when missing.
		Exp_Booster_Image=THelper.GetChild_Component<Image>(gameObject,"Exp_Booster_Image",false);
		if(Exp_Booster_Image==null){
			GameObject _obj=new GameObject("Exp_Booster_Image");
			_obj.transform.SetParent(transform);
			Exp_Booster_Image=_obj.AddComponent<Image>();
		}
	}
	public void FaderIn(){
		FText.text="fade in";
	}
	public void FaderOut(){
		FText.text="fade out";
	}
}
