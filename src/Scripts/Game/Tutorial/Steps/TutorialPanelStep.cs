/*
 * Shows a text bubble for a tutorial step under CenterTutorialGUI. StartStep creates the panel,
 * hides the tap label, pushes the texts and opens the bubble. When the bubble reports it is open,
 * _open is set, _OnPanelOpen dispatches the panel-open and speech events, and the tap label is
 * shown if enabled. Continue closes the bubble once. The bubble's close event then reports the
 * step done. CleanUp detaches the handlers and destroys the panel.
 */
using UnityEngine;

public class TutorialPanelStep : TutorialStep 
{
    private string      _mainText;
    private string      _explanationText;
    private string      _eventName;
    private GameObject  _panelObject;
    private bool        _closing;
    protected bool      _open;
    private bool        _showTapToContinue = true;
    
    public TutorialPanelStep()
    {
    }

    /// <summary>
    /// Does not call base.StartStep. The TutorialStep version is empty.
    /// </summary>
    public override void StartStep()
    {
        // Create panel
        _panelObject = ResourceManager.Instance.InstantiateByName("TUTORIAL_EXPLANATION_PANEL", new Vector3(0, 0, 0),  GameObject.Find("CenterTutorialGUI"));

        // Disable until panel is opened
        ZentaVel.FindChildByName(_panelObject, "TapToContinueLabel").SetActive(false);
        _panelObject.transform.localPosition    = new Vector3(0, 75, 0);
        _panelObject.transform.localScale       = new Vector3(1, 1, 1);

        // Init Text bubble
        _panelObject.GetComponent<TextBubble>().Init();
        // SetText can run before StartStep, for example from Tutorial._AddPanelStep, while no
        // panel exists and _UpdateText returns early. This call pushes those stored texts once the
        // panel exists.
        _UpdateText();        
        // The open handler is attached before Open is called.
        _panelObject.GetComponent<TextBubble>().OnOpen += _HandlePanelOnOpen;
        _panelObject.GetComponent<TextBubble>().Open();
    }

    public TutorialPanelStep SetText(string mainText, string explanationText)
    {
        _mainText           = mainText;
        _explanationText    = explanationText;
        _UpdateText();

        return(this);
    }

    public TutorialPanelStep SetEffectEvent(string eventName)
    {
        _eventName = eventName;
        return(this);
    }

    public TutorialPanelStep SetShowContinue(bool showTapToContinue)
    {
        _showTapToContinue = showTapToContinue;
        return(this);
    }

    // Called when open
    protected virtual void _OnPanelOpen()
    {
        // Post event
        EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.TUTORIAL_PANEL_OPEN, null));
        _DispatchTeacherSpeechEvent();
    }

    protected virtual void _DispatchTeacherSpeechEvent()
    {
        // With no effect event set, the neutral speak event is dispatched instead.
        if(_eventName != null)
        {
            EventManager.Instance.DispatchEvent(new EffectEvent(_eventName, null));
        }
        else
        {
            EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_NEUTRAL, null));
        }
    }

    void _UpdateText()
    {
        if(_panelObject == null)
        {
            return;
        }

        _panelObject.GetComponent<TextBubble>().SetTexts(new string[]{_mainText, _explanationText});        
    }

    public override void Continue()
    {
        // Close panel
        _ClosePanel();
    }

    // Close explanation panel
    void _ClosePanel()
    {
        // _closing is never reset. Repeated Continue calls therefore close and subscribe only
        // once, and each instance closes a single time.
        if(!_closing)
        {
            // Close bubble
            TextBubble textBubble = _panelObject.GetComponent<TextBubble>();
                       textBubble.OnClose += _HandlePanelOnClose;
                       textBubble.Close();

            _closing = true;

            // The TAP event is dispatched only when tap-to-continue is shown.
            if(_showTapToContinue)
            {
                EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.TAP, null));
            }
        }
    }

    /// <summary>
    /// Works whether or not the panel has closed. Removing both handlers before Destroy stops later
    /// bubble events from reaching this step.
    /// </summary>
    public override void CleanUp()
    {
        // Remove panel
        if(_panelObject != null)
        {
            TextBubble textBubble = _panelObject.GetComponent<TextBubble>();
            textBubble.OnClose -= _HandlePanelOnClose;
            textBubble.OnOpen -= _HandlePanelOnOpen;
            
            Destroy(_panelObject);
        }
    }

    // Close done, start remove process
    void _HandlePanelOnClose(TextBubble tutorialPanel)
    {
        // Event 
        _TutorialStepDone();
    }

    // Intro is open
    private void _HandlePanelOnOpen(TextBubble textBubble)
    {
        // _open is set before _OnPanelOpen, so overrides and UpdateStep checks see the panel as
        // open.
        _open = true;
        _OnPanelOpen();
        // Enable continue
        ZentaVel.FindChildByName(_panelObject, "TapToContinueLabel").SetActive(_showTapToContinue);
    }
}
