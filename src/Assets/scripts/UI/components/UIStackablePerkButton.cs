/*
 * A button for a perk: it runs the perk on press release, or dispatches USE_DEPLETED_MANA when the
 * perk is unavailable. Each frame it dims the Background sprite to half alpha when the perk
 * becomes unavailable and restores full alpha when it returns, touching the sprite only when
 * availability changes. At game start it is hidden when an active tutorial has undos disabled.
 */
using System.Collections;
using UnityEngine;

public class UIStackablePerkButton : MonoBehaviour
{
    private const float _DISABLED_ALPHA = 0.5f;

    #region private variables
    private UISprite _background;
    #endregion

    #region public variables
    public Perk perk;
    public UIGrid boostButtonsGrid;
    public VarPicker boostStackVarPicker = new VarPicker();

    private bool _perkAvailable = true;
    #endregion

    void Start()
    {
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);

        // The sprite is looked up once here, and Update uses it through _SetAlphaValues.
        _background = ZentaVel.FindChildByName(gameObject, "Background").GetComponent<UISprite>();   
    }
	
	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
	}
	
	private void _HandleStartGame(BaseEvent evt)
	{
		gameObject.SetActive(!Singleton<TutorialsManager>.Instance.hasActiveTutorial 
			|| Singleton<TutorialsManager>.Instance.currentTutorial.undosEnabled);
	}

    void OnPress(bool isPressed)
    {
        // Only the release runs the perk, so a press that is never released does nothing.
        if (isPressed == false)
        {
            _Execute();
        }
    }

    void Update()
    {
        if (_perkAvailable && perk.available == false)
        {
            _perkAvailable = false;
            _SetAlphaValues(_DISABLED_ALPHA);
        }
        
        if (_perkAvailable == false && perk.available)
        {
            _perkAvailable = true;
            _SetAlphaValues(1);
        }
    }

    private void _SetAlphaValues(float alphaValue)
    {
        _background.alpha = alphaValue;
    }
    
    private void _Execute()
    {
        if (perk != null)
        {
            if (perk.available)
            {
                perk.UsePerk();
            }
            else
            {
                #region dispatch USE DEPLETED MANA event
                Singleton<EventManager>.Instance.DispatchEvent(
                    new GameEvent(GameEvent.USE_DEPLETED_MANA, null));
                #endregion
            }
        }
    }

    #region stacking animation
    /// <summary>
    /// Slides the button to local x 154 over 0.2 seconds. MoveIn brings it back to x 0 over 0.4
    /// seconds and calls reactivateBoost when done, which sets enabled to true.
    /// </summary>
    private void MoveOut()
    {
        var _data = new Hashtable();
        _data.Add("time", 0.2f);
        _data.Add("islocal", true);
        _data.Add("x", 154);
        _data.Add("easetype", "easeInBack");

        iTween.MoveTo(this.gameObject, _data);
    }

    private void MoveIn(string _easeType)
    {
        var _data = new Hashtable();
        _data.Add("time", 0.4f);
        _data.Add("islocal", true);
        _data.Add("x", 0);
        _data.Add("easetype", _easeType);
		_data.Add("oncomplete", "reactivateBoost");
		_data.Add("oncompletetarget", this.gameObject);


        iTween.MoveTo(this.gameObject, _data);
    }
	
	private void reactivateBoost()
	{
		enabled = true;
	}
    #endregion
}
