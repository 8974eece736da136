using System.Collections;
using UnityEngine;

// The connection to the game server: login. The answer comes as Ret_Login on a later frame.
public class TClient : MonoBehaviour {
	static TClient FInstance=null;

	public static TClient Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TClient>("Client",false);
			}
			if(FInstance==null){
				FInstance=new GameObject("Client").AddComponent<TClient>();
			}
			return FInstance;
		}
	}
	void OnDestroy(){
		TSend_Cmd.Logout();
		FInstance=null;
	}
	public void Req_Login(){
		Debug.Log("login request");
		StartCoroutine(OnCoroutine_Login());
	}
	IEnumerator OnCoroutine_Login(){
		yield return null;
		TSend_Cmd.Login();
		TEventArgs.Send(new TEventArgs(TEventArgs.IDs.Ret_Login));
	}
}
