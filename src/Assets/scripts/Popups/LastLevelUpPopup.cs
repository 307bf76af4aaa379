/*
 * Last level-up popup that holds back its message and puts a silhouette reveal in front of the
 * base Next action. The first Next press fills in the message, moves the LegendSilhouette child
 * back into place while coins and earned label move 1000 units down, and animates the button and
 * message in. Once the silhouette's animation completes, coins and label are deactivated and later
 * presses go to the base handler.
 */
using UnityEngine;

public class LastLevelUpPopup : LevelUpPopup
{
	private GameObject _legendSilhouette;
	private bool _silhouetteShown;
	private Vector3 _hiddenOffset = new Vector3(0, 1000, 0);
	
	protected override void _InitGameObjects ()
	{
		base._InitGameObjects ();
		_legendSilhouette = ZentaVel.FindChildByName(gameObject, "LegendSilhouette");
		// Lowers the silhouette by _hiddenOffset. _ShowSilhouette adds the same offset back, so
		// both rely on this one field.
		_legendSilhouette.transform.localPosition -= _hiddenOffset;
		_legendSilhouette.SetActive(false);
	}

	protected override void _InitContent ()
	{
		base._InitContent();
		_title.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("LAST_LEVEL_UP_TITLE");
		_messageText.GetComponent<UILabel>().text = string.Empty;
		_wizardTitle.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("LAST_LEVEL_WIZARD_NAME");
	}

	protected override bool _AnimateMessageImmediatly ()
	{
		return false;
	}

	protected override void _HandleNext (UIDelegateButton uiDelegateButton, object data)
	{
		if (!_silhouetteShown)
		{
			_ShowSilhouette();
		}
		else
		{
			base._HandleNext(uiDelegateButton, data);
		}
	}

	private void _ShowSilhouette ()
	{
		_messageText.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("LAST_LEVEL_UP_MESSAGE");
		_legendSilhouette.SetActive(true);
		_Animate(_legendSilhouette, _legendSilhouette.transform.localPosition + _hiddenOffset, 0.5f, 0.5f, "_HandleShowSilhouetteComplete");
		_Animate(_coins, _coins.transform.localPosition - _hiddenOffset, 0.5f, 0f);
		_Animate(_earnedLabel, _earnedLabel.transform.localPosition - _hiddenOffset, 0.5f, 0f);
		_AnimateIn(_nextButton, new Vector3(0,-1000,0), 1.5f);
		_AnimateIn(_messageText, new Vector3(0,-1000,0), 1.4f);
	}
	
	private void _HandleShowSilhouetteComplete ()
	{
		_coins.SetActive(false);
		_earnedLabel.SetActive(false);
		_silhouetteShown = true;
	}
}
