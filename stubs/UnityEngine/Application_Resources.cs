// Stand-in for the Unity engine: Application, Resources, TextAsset and Debug.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>
		/// This is always true in this stub, while Unity gives false in the editor outside Play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		// GAME_DATA_PATH if set, else $HOME/.local/share/TMap_Manger; created when missing
		public static string persistentDataPath {
			get {
				string _path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(_path)){
					_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "TMap_Manger");
				}
				Directory.CreateDirectory(_path);
				return _path;
			}
		}

		/// <summary>
		/// This only prints "quit" and sets Host.Quitting in this stub, while Unity's Quit shuts
		/// the player down.
		/// </summary>
		public static void Quit(){
			Host.Print("quit");
			Host.Quitting = true;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// AudioClip: blank clip named by the path; TextAsset: Resources/<path>.xml or .txt next to the program
		public static T Load<T>(string _path) where T : Object {
			if (typeof(T) == typeof(AudioClip)){
				AudioClip _clip = new AudioClip();
				_clip.name = _path;
				return (T)(Object)_clip;
			}
			if (typeof(T) == typeof(TextAsset)){
				string _file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".xml");
				if (!File.Exists(_file)){
					_file = Path.ChangeExtension(_file, ".txt");
				}
				if (!File.Exists(_file)){
					return null;
				}
				TextAsset _asset = new TextAsset();
				_asset.name = _path;
				_asset.text = File.ReadAllText(_file);
				return (T)(Object)_asset;
			}
			return null;
		}
	}

	public static class Debug {
		public static void Log(object _message){ Host.Print(Text_Of(_message)); }
		public static void LogWarning(object _message){ Host.Print("warning: " + Text_Of(_message)); }
		public static void LogError(object _message){ Host.Print("error: " + Text_Of(_message)); }

		static string Text_Of(object _message){
			return (_message == null) ? "Null" : _message.ToString();
		}
	}
}
