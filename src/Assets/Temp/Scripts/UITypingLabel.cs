/*
 * Reveals a UILabel's text one character at a time through a repeating invoke of _UpdateTyper
 * every timePerCharacter seconds. Update watches the label, and text that matches neither the
 * target nor the partly typed text is treated as set from outside, so typing restarts on it
 * through ShowText. StartTyping is raised on every ShowText call and StopTyping after the last
 * character appears.
 */
using UnityEngine;

public class UITypingLabel : MonoBehaviour {
	public System.Action StartTyping;
	public System.Action StopTyping;
	
	[Range(0.001f, 1f)]
	public float timePerCharacter = 0.01f;
	
	private string _targetText = string.Empty;
	private string _currentText = string.Empty;
	private UILabel _label;
	private int _currentLength;
	
	private bool _initialized;
	private void Start() {
		_Init();
	}

	private void _Init () {
		if(_initialized)
			return;
		
		_label = gameObject.GetComponent<UILabel>();
		_currentLength = 0;
		
		_initialized = true;
	}
	
	private void OnDestroy()
	{
		CancelInvoke ("_Update");
	}
	
	public void ShowText(string text)
	{		
		if(!_initialized)
			_Init();
		
		// Cancelling first means a second ShowText replaces any typing still running instead of
		// running two invokes at once.
		CancelInvoke("_UpdateTyper");
		
		_targetText = text;
		_currentText = string.Empty;
		_currentLength = 0;
		
		if(!string.IsNullOrEmpty(_targetText))
		{
			InvokeRepeating("_UpdateTyper", 0f, timePerCharacter);
		}
		else
		{
			if(_label != null)
				_label.text = string.Empty;
		}
		
		// For empty text StartTyping still fires, but no invoke is started, so StopTyping does not
		// follow.
		_OnStartTyping();
	}

	private void Update()
	{
		if(!_initialized)
			_Init();
		
		// Checking against _currentText as well keeps the typer's own partial writes from
		// restarting it; only text changed by other code does.
		if(_label != null && _label.text != _targetText && _label.text != _currentText)
			ShowText(_label.text);
	}

	protected void _UpdateTyper()
	{
		// Pre-increment shows one more character per tick: for "abc" the ticks show "a", "ab",
		// "abc", and the fourth tick cancels the invoke and raises StopTyping.
		if(++_currentLength <= _targetText.Length)
		{
			_label.text = _currentText = _targetText.Substring(0, _currentLength);
		}
		else
		{
			CancelInvoke("_UpdateTyper");
			
			_OnStopTyping();
		}
	}
	
	private void _OnStartTyping()
	{
		if(StartTyping != null)
			StartTyping();
	}
	
	private void _OnStopTyping()
	{
		if(StopTyping != null)
			StopTyping();
	}
}
