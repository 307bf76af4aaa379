// Stand-in for UnityEngine.Resources and TextAsset (Unity 4): text from the Resources folder copied beside the build,
// prefabs from GameContent, else placeholders (missing art and sound).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class TextAsset : Object {
		internal string _text = "";

		public string text {
			get { return _text; }
		}
	}

	public sealed class Resources {
		private static Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		static Resources() {
			Engine.Resetting += _loaded.Clear;
		}

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		/// <summary>The asset at path, the same one each time: a TextAsset from Resources/&lt;path&gt;.xml|.txt;
		/// a prefab from GameContent.LoadPrefab(path); an AudioClip placeholder for AudioClip or a path under "Audio/";
		/// a Material placeholder; else a blank GameObject placeholder named after the path's last part.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string key = systemTypeInstance.Name + ":" + path;
			Object found;
			if(_loaded.TryGetValue(key, out found) && found != null) {
				return found;
			}
			found = _Find(path, systemTypeInstance);
			_loaded[key] = found;
			return found;
		}

		private static Object _Find(string path, Type type) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if(type.IsAssignableFrom(typeof(TextAsset))) {
				foreach(string ext in new string[] { ".xml", ".txt" }) {
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if(File.Exists(file)) {
						TextAsset text = new TextAsset();
						text.name = name;
						text._text = File.ReadAllText(file);
						return text;
					}
				}
				if(type == typeof(TextAsset)) {
					return null;
				}
			}
			if(type == typeof(AudioClip) || (type == typeof(Object) && path.StartsWith("Audio/"))) {
				AudioClip clip = new AudioClip();
				clip.name = name;
				return clip;
			}
			if(type == typeof(Material)) {
				Material material = new Material();
				material.name = name;
				return material;
			}
			if(!type.IsAssignableFrom(typeof(GameObject))) {
				return null;
			}
			Type content = Engine.FindType("GameContent");
			MethodInfo load = content == null ? null : content.GetMethod("LoadPrefab", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			GameObject prefab = null;
			if(load != null) {
				try {
					prefab = load.Invoke(null, new object[] { path }) as GameObject;
				}
				catch(TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			if(prefab == null) {
				prefab = Engine.BuildAsset(() => new GameObject(name));
			}
			return prefab;
		}
	}
}
