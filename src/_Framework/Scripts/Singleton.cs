using UnityEngine;

/// <summary>
/// A manager of which one instance lives: found in the scene, or created on its own GameObject on first use.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T Instance {
		get {
			if(_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T));
				if(_instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static T instance {
		get { return Instance; }
	}

	public static bool exists {
		get { return _instance != null; }
	}

	protected void RemoveInstance() {
		_instance = null;
	}
}
