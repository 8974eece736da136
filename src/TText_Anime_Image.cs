using UnityEngine;
using UnityEngine.UI;

// The short caption shown after a hotel stay, a buy or a sale; it hides itself after 1 s.
public class TText_Anime_Image : MonoBehaviour {
	public enum TType { Hotel, Buy, Sale }

	static TText_Anime_Image FInstance = null;
	Text FText = null;
	float FTime = 0f;
	// One caption per TType, in its order.
	string[] FCaption_ary = new string[]{"Good night!", "Thank you!", "Sold!"};

	public static TText_Anime_Image Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TText_Anime_Image>("Text_Anime_Image",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
		FText=GetComponent<Text>();
	}
	public void Show(TType _type){
		gameObject.SetActive(true);
		FText.text=FCaption_ary[(int)_type];
		FTime=1f;
	}
	void Update(){
		// The timer starts at 0, so the image also hides itself on its first frame.
		FTime-=Time.deltaTime;
		if(FTime<=0f){
			gameObject.SetActive(false);
		}
	}
}
