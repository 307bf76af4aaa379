/*
 * Relays iTween's completion callback on this object as the OnComplete event, passing itself and
 * its GameObject.
 */
using UnityEngine;

public class iTweenDelegate : MonoBehaviour
{
	public delegate void iTweenDelegateHandler(iTweenDelegate tweenDelegate, GameObject gameObject);
	public event iTweenDelegateHandler OnComplete;

	// iTween's "oncomplete" callback on this object
	private void _OnITweenComplete()
	{
		if(OnComplete != null)
			OnComplete(this, gameObject);
	}
}
