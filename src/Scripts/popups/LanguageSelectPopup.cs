/*
 * Language picker popup. It wires one button per language code and, on a press, loads that
 * language and closes. BACK closes it without changing the language. It builds no cloud
 * background.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageSelectPopup : BasePopup
{
	private List<UIDelegateButton> _buttons;

	protected override void _Init()
	{
		_buttons = new List<UIDelegateButton>();

		// Each code needs a child named Button plus the upper-cased code, such as ButtonNL for nl.
		// The code itself is stored as the button's data and read back in _HandleOnClickEvent.
		string[] languages = new string[]{"nl","en","fr","de","pt","it","es"};

		foreach(string language in languages)
		{
			UIDelegateButton button = ZentaVel.FindChildByName(gameObject,"Button"+language.ToUpper()).GetComponent<UIDelegateButton>();
			button.Press += _HandleOnClickEvent;
			button.SetData(language);
			_buttons.Add(button);
		}


		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BACK, _HandleBack);
	}
	
	protected override void _Cleanup()
	{
		base._Cleanup();

		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BACK, _HandleBack);
		}

		foreach(UIDelegateButton button in _buttons)
		{
			button.Press -= _HandleOnClickEvent;
		}
	}

	protected override void _CreateBackground()
	{}

	private void _HandleBack(BaseEvent e)
	{
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
	
	private void _HandleOnClickEvent(UIDelegateButton btn, object evtData)
	{
		string language = (string) evtData;
		_SelectLanguage(language);
	}

	private void _SelectLanguage(string language)
	{
		Singleton<LanguageManager>.Instance.LoadLanguage(language);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
