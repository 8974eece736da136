// Stand-in for the Unity engine: Vector3, Color, Mathf, Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z){
			x = _x;
			y = _y;
			z = _z;
		}
		public Vector3(float _x, float _y) : this(_x, _y, 0f){
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized {
			get {
				float _m = magnitude;
				return (_m > 1E-05f) ? this / _m : zero;
			}
		}

		public static float Distance(Vector3 _a, Vector3 _b){ return (_a - _b).magnitude; }

		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t){
			_t = Mathf.Clamp01(_t);
			return new Vector3(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t);
		}

		public static Vector3 MoveTowards(Vector3 _from, Vector3 _to, float _max){
			Vector3 _d = _to - _from;
			float _m = _d.magnitude;
			if ((_m <= _max) || (_m == 0f)){
				return _to;
			}
			return _from + _d / _m * _max;
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b){ return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b){ return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a){ return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _d){ return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator *(float _d, Vector3 _a){ return _a * _d; }
		public static Vector3 operator /(Vector3 _a, float _d){ return new Vector3(_a.x / _d, _a.y / _d, _a.z / _d); }
		// Near-equal counts as equal, as in Unity
		public static bool operator ==(Vector3 _a, Vector3 _b){
			Vector3 _d = _a - _b;
			return (_d.x * _d.x + _d.y * _d.y + _d.z * _d.z) < 9.99999944E-11f;
		}
		public static bool operator !=(Vector3 _a, Vector3 _b){ return !(_a == _b); }

		public override bool Equals(object _o){
			if (!(_o is Vector3)){
				return false;
			}
			Vector3 _v = (Vector3)_o;
			return x.Equals(_v.x) && y.Equals(_v.y) && z.Equals(_v.z);
		}
		public override int GetHashCode(){ return HashCode.Combine(x, y, z); }
		public override string ToString(){
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _r, float _g, float _b, float _a){
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}
		public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f){
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Lerp(float _a, float _b, float _t){ return _a + (_b - _a) * Clamp01(_t); }
		public static float Clamp(float _v, float _min, float _max){ return (_v < _min) ? _min : ((_v > _max) ? _max : _v); }
		public static int Clamp(int _v, int _min, int _max){ return (_v < _min) ? _min : ((_v > _max) ? _max : _v); }
		public static float Clamp01(float _v){ return Clamp(_v, 0f, 1f); }
		public static float Abs(float _v){ return Math.Abs(_v); }
		public static int Abs(int _v){ return Math.Abs(_v); }
		public static float Min(float _a, float _b){ return Math.Min(_a, _b); }
		public static int Min(int _a, int _b){ return Math.Min(_a, _b); }
		public static float Max(float _a, float _b){ return Math.Max(_a, _b); }
		public static int Max(int _a, int _b){ return Math.Max(_a, _b); }
		public static float Sin(float _f){ return (float)Math.Sin(_f); }
		public static float Cos(float _f){ return (float)Math.Cos(_f); }
		public static float Pow(float _f, float _p){ return (float)Math.Pow(_f, _p); }
		public static float Sqrt(float _f){ return (float)Math.Sqrt(_f); }
		public static float Floor(float _f){ return (float)Math.Floor(_f); }
		public static int FloorToInt(float _f){ return (int)Math.Floor(_f); }
		public static int RoundToInt(float _f){ return (int)Math.Round(_f); }
		public static float MoveTowards(float _cur, float _target, float _max){
			if (Math.Abs(_target - _cur) <= _max){
				return _target;
			}
			return _cur + Math.Sign(_target - _cur) * _max;
		}
		public static bool Approximately(float _a, float _b){
			// The absolute floor here is 8 × 1.1920929E-07, far wider than Unity's eight times
			// Mathf.Epsilon. For example, Approximately(0f, 5E-07f) is true in this stub and false
			// in Unity.
			return Math.Abs(_b - _a) < Math.Max(1E-06f * Math.Max(Math.Abs(_a), Math.Abs(_b)), 1.1920929E-07f * 8f);
		}
	}

	// Own seedable generator, fixed seed 0 until InitState
	public static class Random {
		/// <summary>
		/// This is built on System.Random, so a given seed gives other numbers than Unity's
		/// generator gives for the same seed.
		/// </summary>
		static System.Random FRandom = new System.Random(0);

		public static void InitState(int _seed){
			FRandom = new System.Random(_seed);
		}
		// 0 to 1, both included
		public static float value { get { return (float)(FRandom.Next(0, 16777217) / 16777216.0); } }
		public static float Range(float _min, float _max){ return _min + (_max - _min) * value; }
		public static int Range(int _min, int _max){
			return (_max > _min) ? FRandom.Next(_min, _max) : _min;
		}
	}
}
