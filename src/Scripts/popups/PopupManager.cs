using System.Collections.Generic;
using UnityEngine;

/*
 * Opens popups by name from the prefabs registered with RegisterPopup, on the popup layer, each on top of the last.
 *
 * Listens to PopupEvent.REQUEST_OPEN (data: popup name), CLOSE_TOP_POPUP and OPEN_PROMPT (opens the "Prompt" popup).
 * Dispatches PopupEvent.OPEN (data: popup name) before the popup is created, and CLOSE (data: popup name) once the
 * popup has left the open popups, before its close animation; the popup itself dispatches POPUP_OPENED and CLOSED.
 */
public class PopupManager : Singleton<PopupManager>
{
	private const float _Z_SPACING = -10f;

	public GameObject layer;

	private Dictionary<string, string> _resourcePaths = new Dictionary<string, string>();
	private List<GameObject> _openPopups = new List<GameObject>();
	private List<string> _openPopupNames = new List<string>();

	public int openPopupCount
	{
		get { return _openPopups.Count; }
	}

	public string topPopupName
	{
		get { return _openPopupNames.Count > 0 ? _openPopupNames[_openPopupNames.Count - 1] : null; }
	}

	private void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	private void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.REQUEST_OPEN, _HandleRequestOpen);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSE_TOP_POPUP, _HandleCloseTopPopup);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN_PROMPT, _HandleOpenPrompt);
		}
	}

	// modal: a popup shown over the others (as every popup is stacked on the last, it needs no other handling)
	public void RegisterPopup(string popupName, string resourcePath, bool modal)
	{
		_resourcePaths[popupName] = resourcePath;
	}

	public void Init()
	{
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.REQUEST_OPEN, _HandleRequestOpen);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSE_TOP_POPUP, _HandleCloseTopPopup);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN_PROMPT, _HandleOpenPrompt);
	}

	public GameObject openPopup(string popupName)
	{
		string resourcePath;
		if(popupName == null || !_resourcePaths.TryGetValue(popupName, out resourcePath))
		{
			Debug.LogWarning("PopupManager: Unknown popup: " + popupName);
			return null;
		}

		GameObject prefab = Resources.Load(resourcePath, typeof(GameObject)) as GameObject;
		if(prefab == null)
		{
			Debug.LogWarning("PopupManager: No popup prefab at: " + resourcePath);
			return null;
		}

		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.OPEN, popupName));

		GameObject popupObject = (GameObject)Instantiate(prefab);
		popupObject.name = popupName;
		if(layer != null)
		{
			popupObject.transform.parent = layer.transform;
			popupObject.transform.localPosition = Vector3.zero;
			popupObject.transform.localRotation = Quaternion.identity;
			popupObject.transform.localScale = Vector3.one;
			popupObject.layer = layer.layer;
		}

		Popup popup = popupObject.GetComponent<Popup>();

		_openPopups.Add(popupObject);
		_openPopupNames.Add(popupName);

		popup.SetInitialPosition(_Z_SPACING * _openPopups.Count);
		popup.HandlePopupOpen();

		return popupObject;
	}

	public void ClosePopup(GameObject popup)
	{
		int index = _openPopups.IndexOf(popup);
		if(index < 0)
		{
			// not open, or already closing
			return;
		}

		string popupName = _openPopupNames[index];
		_openPopups.RemoveAt(index);
		_openPopupNames.RemoveAt(index);

		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSE, popupName));

		if(popup != null)
		{
			popup.GetComponent<Popup>().HandlePopupClose();
		}
	}

	public void _CloseTopPopup()
	{
		if(_openPopups.Count > 0)
		{
			ClosePopup(_openPopups[_openPopups.Count - 1]);
		}
	}

	private void _HandleRequestOpen(BaseEvent evt)
	{
		openPopup(evt.data as string);
	}

	private void _HandleCloseTopPopup(BaseEvent evt)
	{
		_CloseTopPopup();
	}

	// data: the prompt's id; the "Prompt" popup's YES and NO buttons dispatch PopupEvent.YES and NO
	private void _HandleOpenPrompt(BaseEvent evt)
	{
		openPopup(PopupName.PROMPT);
	}
}
