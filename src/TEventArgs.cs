using System.Collections.Generic;

// An answer from the server side, raised to everyone subscribed to OnEventArgs.
public class TEventArgs {
	public enum IDs {
		Ret_Login,
		Ret_Load_Gold
	}
	public delegate void OnEventArgsHandler(TEventArgs e);
	public static event OnEventArgsHandler OnEventArgs;

	public IDs ID;
	Dictionary<string,object> FValues=new Dictionary<string,object>();

	public TEventArgs(IDs _id){
		ID=_id;
	}
	public T Get<T>(string _key){
		return (T)FValues[_key];
	}
	public void Set(string _key,object _value){
		FValues[_key]=_value;
	}
	public static void Send(TEventArgs e){
		if(OnEventArgs!=null){
			OnEventArgs(e);
		}
	}
}
