using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Class AbstractCommand.
/// </summary>
public class AbstractCommand : ICommand {
	/// <summary>
	/// The SUCCESS.
	/// </summary>
	public const string SUCCESS = "Success";
	/// <summary>
	/// The FAILED.
	/// </summary>
	public const string FAILED = "Failed";

	// A single command coroutine helper object ensures we don't end up with a stack of GameObjects
	// Useful for commands that use iTween/Tweener or command-unique coroutines
	private static MonoBehaviour _coroutineHelper;

	/// <summary>
	/// This is an empty component whose only purpose is to give commands a MonoBehaviour for
	/// running coroutines.
	/// </summary>
	private class CommandCoroutineHelper : MonoBehaviour {
	}

	/// <summary>
	/// AbstractCommand constructor.
	/// </summary>
	/// <param name="resultCallbackIn">The callback in case of success.</param>
	/// <param name="errorCallbackIn">The callback in case of failure.</param>
	public AbstractCommand(CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) {
		// Subscribing a null callback leaves the event unchanged.
		resultCallback += resultCallbackIn;
		errorCallback += errorCallbackIn;
	}

	/// <summary>
	/// Gets the coroutine helper.
	/// </summary>
	/// <value>The coroutine helper.</value>
	public MonoBehaviour coroutineHelper {
		get {
	    	// Unity's null check also catches a destroyed helper, so a new one is made on demand.
	    	if(_coroutineHelper == null) {
				GameObject go = new GameObject();
				go.name = "_AbstractCommandCoroutineHelper";
				_coroutineHelper = go.AddComponent<CommandCoroutineHelper>();
				// Keeping the helper across scene loads lets command coroutines survive a scene
				// change.
				Object.DontDestroyOnLoad(go);
			}
			return _coroutineHelper;
		}
	}

	/// <summary>
	/// Execute this command.
	/// </summary>
	public virtual void Execute() {
	}

	/// <summary>
	/// The resultCallback event.
	/// </summary>
	public event CommandCallback resultCallback;
	/// <summary>
	/// The errorCallback event.
	/// </summary>
	public event CommandCallback errorCallback;

	/// <summary>
	/// Performs a callback.
	/// </summary>
	/// <param name="status">The status.</param>
	/// <param name="data">The callback data.</param>
	protected void _CommandDone(string status, object data = null) {
		// Any status other than SUCCESS or FAILED fires no callback.
		if(status == SUCCESS && resultCallback != null) {
			resultCallback(data);
		} else if(status == FAILED && errorCallback != null) {
			errorCallback(data);
		}
	}

	protected void StartCoroutine(IEnumerator routine) {
		// Coroutines run on the shared helper, so commands need not be MonoBehaviours themselves.
		coroutineHelper.StartCoroutine(routine);
	}
}
