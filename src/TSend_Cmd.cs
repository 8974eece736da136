// The commands sent to the game server; remembers whether the login was answered.
public static class TSend_Cmd {
	static bool FLogin=false;

	public static bool Is_Login(){
		return FLogin;
	}
	public static void Login(){
		FLogin=TGame_Server.Login();
	}
	// The session ends with the connection (TClient).
	public static void Logout(){
		FLogin=false;
	}
	public static int Load_Gold(int _slot){
		return TGame_Server.Get_Gold(_slot);
	}
}
