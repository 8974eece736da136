// Stand-in for the game's server: login (always succeeds) and the gold it holds per save slot.
using System.Collections.Generic;
using UnityEngine;

public static class TGame_Server {
	static Dictionary<int,int> FGold=new Dictionary<int,int>();

	public static bool Login(){
		Debug.Log("server: login ok");
		return true;
	}
	// Held gold may be bought; nothing is paid here, so a slot holds 0 unless a test set it.
	public static int Get_Gold(int _slot){
		int _gold=0;
		FGold.TryGetValue(_slot,out _gold);
		return _gold;
	}
	public static void Set_Gold(int _slot,int _gold){
		FGold[_slot]=_gold;
	}
	// For tests: forget every held amount.
	public static void Clear(){
		FGold.Clear();
	}
}
