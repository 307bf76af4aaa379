/// <summary>
/// Final level-up popup that puts a silhouette reveal in front of the base Next action. At init the
/// LegendSilhouette child is moved 1000 units down, hidden and tinted black, and the title and
/// message come from language ids. The first Next press moves the silhouette back up by that offset
/// while coins and earned label move 1000 down, and the button and a new message animate in. When
/// the silhouette's animation completes, coins and label are deactivated, the shown flag is set,
/// and a one-second value tween fades the silhouette from black to white. Only presses after that
/// reach the base handler.
/// </summary>
public class FinalLevelUpPopup : LevelUpPopup
{
	private UnityEngine.GameObject _legendSilhouette;
	private bool _silhouetteShown;
	private UnityEngine.Vector3 _hiddenOffset = new UnityEngine.Vector3(0, 1000, 0);

	protected override void _InitGameObjects ()
	{
		base._InitGameObjects ();
		_legendSilhouette = ZentaVel.FindChildByName(gameObject, "LegendSilhouette");
		_legendSilhouette.transform.localPosition -= _hiddenOffset;
		_legendSilhouette.SetActive(false);
		_legendSilhouette.GetComponent<UISprite>().color = new UnityEngine.Color(0,0,0);
	}

	protected override void _InitContent ()
	{
		base._InitContent();
		_title.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("MASTER_LEVEL_UP_TITLE");
		_messageText.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("MASTER_LEVEL_UP_MESSAGE_COMPLETED");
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
		_legendSilhouette.SetActive(true);
		_Animate(_legendSilhouette, _legendSilhouette.transform.localPosition + _hiddenOffset, 0.5f, 0.5f, "_HandleShowSilhouetteComplete");
		_Animate(_coins, _coins.transform.localPosition - _hiddenOffset, 0.5f, 0f);
		_Animate(_earnedLabel, _earnedLabel.transform.localPosition - _hiddenOffset, 0.5f, 0f);
		_AnimateIn(_nextButton, new UnityEngine.Vector3(0,-1000,0), 1.5f);
		_messageText.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById("FINAL_LEVEL_UP_MESSAGE");
		_AnimateIn(_messageText, new UnityEngine.Vector3(0,-1000,0), 1.5f);
	}
	
	private void _HandleShowSilhouetteComplete ()
	{
		_coins.SetActive(false);
		_earnedLabel.SetActive(false);
		_silhouetteShown = true;
		
		System.Collections.Hashtable iTweenLegendVars = new System.Collections.Hashtable();
		iTweenLegendVars.Add("from", 0);
		iTweenLegendVars.Add("to", 1);
		iTweenLegendVars.Add("time", 1);
		iTweenLegendVars.Add("onupdatetarget", gameObject);
		iTweenLegendVars.Add("onupdate", "_OnSilhouetteTweenUpdate");
		iTween.ValueTo(_legendSilhouette, iTweenLegendVars);
		
	}
	
	private void _OnSilhouetteTweenUpdate (float val)
	{
		_legendSilhouette.GetComponent<UISprite>().color = new UnityEngine.Color(val, val, val, 1f);
	}
}
