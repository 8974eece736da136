using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Builds the example's scene with a save folder of its own and drives it as the example's commands do.
/// </summary>
public class TGame_Test {
	public TGame_Test(){
		New_Save_Folder();
		TGame_Server.Clear();
	}

	// Each start gets a new save folder; the one before is removed.
	protected void New_Save_Folder(){
		string _old=Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		if(_old!=null&&_old.Contains("tmap_test_")&&Directory.Exists(_old)){
			Directory.Delete(_old,true);
		}
		Environment.SetEnvironmentVariable("GAME_DATA_PATH",Path.Combine(Path.GetTempPath(),"tmap_test_"+Guid.NewGuid().ToString("N")));
	}

	// Writes a prepared save in slot 0 (a new game changed by _set, the player at _map, _x, _y),
	// then starts the game as the host does and lets the start-up end.
	protected void Start(int _map=-1,float _x=0f,float _y=0f,Action<TGameData> _set=null){
		if(_map>=0){
			New_Save_Folder();
			TScene.Build();
			TGameData.Instance.Load(0);
			TGameData.Instance.MapNo=_map;
			TPlayer.Instance.Position=new Vector3(_x,_y,0f);
			if(_set!=null){
				_set(TGameData.Instance);
			}
			TGameData.Instance.Save(0);
		}
		TScene.Build();
		UnityEngine.Random.InitState(1);
		TGameData.Instance.Slot=0;
		Host.Run(3f);
	}

	protected void Do(params string[] _cmd_ary){
		foreach(string _cmd in _cmd_ary){
			TScene.Run_Command(_cmd);
		}
	}

	// Presses Z n times, a second apart.
	protected void Press_Z(int _n){
		for(int i=0;i<_n;i++){
			Do("press Z","wait 1");
		}
	}

	// Presses Z a second apart until _done holds, at most _max times.
	protected void Press_Z_Until(Func<bool> _done,int _max=60){
		for(int i=0;i<_max&&!_done();i++){
			Do("press Z","wait 1");
		}
	}

	protected bool At(float _x,float _y){
		return Vector3.Distance(TPlayer.Instance.Position,new Vector3(_x,_y,0f))<0.05f;
	}

	protected bool Saw(string _text){
		return Host.Transcript.Exists(_line=>_line.Contains(_text));
	}

	protected TGameData Data{
		get{ return TGameData.Instance; }
	}
}
