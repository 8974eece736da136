using UnityEngine;

// Destroys its own object after a short time (added to map effects).
public class SelfDestruct : MonoBehaviour {
	float FTime = 1f;

	void Update(){
		FTime-=Time.deltaTime;
		if(FTime<=0f){
			Destroy(gameObject);
		}
	}
}
