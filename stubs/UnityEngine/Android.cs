// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity 4): no device; every call is recorded
// and answers a default (a new stand-in object where an AndroidJavaObject is asked for, the member's name for a string).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		/// <summary>Every call made, in order, as "class.member(args)": for the host and the tests.</summary>
		public static List<string> Calls = new List<string>();

		private string _className;

		static AndroidJavaObject() {
			Engine.Resetting += Calls.Clear;
		}

		public AndroidJavaObject(string className, params object[] args) {
			_className = className;
			_Record("new", args);
		}

		private AndroidJavaObject(string className, bool answer) {
			_className = className;
		}

		private void _Record(string member, object[] args) {
			string[] parts = new string[args == null ? 0 : args.Length];
			for(int i = 0; i < parts.Length; i++) {
				parts[i] = args[i] == null ? "null" : args[i].ToString();
			}
			Calls.Add(_className + "." + member + "(" + string.Join(", ", parts) + ")");
			Debug.Log("AndroidJava: " + Calls[Calls.Count - 1]);
		}

		private T _Answer<T>(string member) {
			if(typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)new AndroidJavaObject(_className + "." + member, true);
			}
			if(typeof(T) == typeof(string)) {
				return (T)(object)(_className + "." + member);
			}
			return default(T);
		}

		public override string ToString() {
			return _className;
		}

		public void Call(string methodName, params object[] args) {
			_Record(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			_Record(methodName, args);
			return _Answer<ReturnType>(methodName);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			_Record(methodName, args);
			return _Answer<ReturnType>(methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			_Record(fieldName, null);
			return _Answer<FieldType>(fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		/// <summary>
		/// This logs "className.new()" in Calls, though Unity's AndroidJavaClass only finds the
		/// class and makes no instance.
		/// </summary>
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
