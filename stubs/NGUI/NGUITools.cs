// Stand-in for NGUI 3.x NGUITools and NGUIMath: adding children, finding in parents, widget bounds.
using UnityEngine;

public static class NGUITools {
	/// <summary>Instantiates the prefab under the parent: local position zero, no rotation, scale one, the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if(go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component {
		if(go == null) {
			return null;
		}
		for(Transform t = go.transform; t != null; t = t.parent) {
			T comp = t.gameObject.GetComponent<T>();
			if(comp != null) {
				return comp;
			}
		}
		return null;
	}

	public static bool GetActive(GameObject go) {
		return go != null && go.activeInHierarchy;
	}
}

public static class NGUIMath {
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) {
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	/// <summary>The bounds of the active widgets under content, in relativeTo's local space (zero when there are none).</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) {
		bool isSet = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		if(relativeTo == null || content == null) {
			return b;
		}
		foreach(UIWidget w in content.GetComponentsInChildren<UIWidget>()) {
			if(!w.enabled) {
				continue;
			}
			float hx = w.width * 0.5f, hy = w.height * 0.5f;
			Vector3[] corners = { new Vector3(-hx, -hy, 0), new Vector3(-hx, hy, 0), new Vector3(hx, hy, 0), new Vector3(hx, -hy, 0) };
			foreach(Vector3 c in corners) {
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
				if(!isSet) {
					b = new Bounds(p, Vector3.zero);
					isSet = true;
				}
				else {
					b.Encapsulate(p);
				}
			}
		}
		return b;
	}
}
