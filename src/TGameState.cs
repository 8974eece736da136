// The states TMap_Manger.Update runs one after another.
public enum TGameState {
	None,
	Req_Login,
	Ret_Login,
	Start_Game,
	Retry,
	GameOver
}
