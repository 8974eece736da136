using System;
using UnityEngine;

// The example host: builds the scene, then runs one command a line from standard input until its end.
public static class Program {
	public static void Main(){
		TScene.Build();
		string _line;
		while(!Host.Quitting&&(_line=Console.ReadLine())!=null){
			TScene.Run_Command(_line);
		}
	}
}
