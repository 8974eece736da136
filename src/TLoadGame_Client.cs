using System.Collections;
using UnityEngine;

// Asks the game server for the gold it holds for a save slot. The answer comes as Ret_Load_Gold
// ("Gold", "Slot") on a later frame.
public class TLoadGame_Client : MonoBehaviour {
	static TLoadGame_Client FInstance=null;

	public static TLoadGame_Client Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TLoadGame_Client>("LoadGame_Client",false);
			}
			if(FInstance==null){
				FInstance=new GameObject("LoadGame_Client").AddComponent<TLoadGame_Client>();
			}
			return FInstance;
		}
	}
	public void Req_Load_Gold(int _slot){
		Debug.Log("gold request: slot "+_slot);
		StartCoroutine(OnCoroutine_Load_Gold(_slot));
	}
	IEnumerator OnCoroutine_Load_Gold(int _slot){
		yield return null;
		TEventArgs _e=new TEventArgs(TEventArgs.IDs.Ret_Load_Gold);
		_e.Set("Gold",TSend_Cmd.Load_Gold(_slot));
		_e.Set("Slot",_slot);
		TEventArgs.Send(_e);
	}
}
