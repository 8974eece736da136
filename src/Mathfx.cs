using UnityEngine;

// Easing helpers: value runs 0 to 1, the result runs start to end.
public static class Mathfx {
	public static float easeInExpo(float start,float end,float value){
		return (end-start)*Mathf.Pow(2f,10f*(value-1f))+start;
	}
	public static float easeOutSine(float start,float end,float value){
		return (end-start)*Mathf.Sin(value*(Mathf.PI*0.5f))+start;
	}
}
