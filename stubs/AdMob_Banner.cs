// Stand-in for the ad service: the banner shown at start.
using UnityEngine;

public static class AdMob_Banner {
	public static void Show(){
		Debug.Log("ad: banner shown");
	}
}
