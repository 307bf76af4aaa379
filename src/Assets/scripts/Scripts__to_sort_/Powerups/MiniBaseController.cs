/*
 * Destroys its own object when RESET_GAME is dispatched, unregistering on destroy only while an
 * EventManager still exists.
 */
using UnityEngine;

public class MiniBaseController : MonoBehaviour
{

	// Use this for initialization
	void Start() {
	
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, HandleResetGame);
	}

	private void OnDestroy() {

		if(Singleton<EventManager>.exists){
		
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, HandleResetGame);
		}
	}

	private void HandleResetGame(BaseEvent evt) {
		
		Destroy(gameObject);
	}
}
