/*
 * Opens the leaderboard on button release, after dispatching a SHOW_GAMECENTER menu event. When
 * the current leaderboard implementation is an online one, the button listens for its
 * authentication results and disables itself whenever authentication has failed or the service is
 * unavailable.
 */
using UnityEngine;

public class OpenGameCenterButton : MonoBehaviour {
	
	private IOnlineLeaderboardManager _leaderboardManager;
	
	void Start () {
		// If the implementation is any other type, _leaderboardManager stays null and the button
		// is never disabled.
		if(Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation != null 
			&& Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation is IOnlineLeaderboardManager) {
			_leaderboardManager = (IOnlineLeaderboardManager)Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation;
			_leaderboardManager.AuthenticationResult += _HandleAuthenticationResult;
			
			if(_leaderboardManager.authenticationFailed || _leaderboardManager.serviceUnavailable) {
				_DisableButton();
			}
		}
	}
	
	void OnDestroy() {
		if(_leaderboardManager != null) {
			_leaderboardManager.AuthenticationResult -= _HandleAuthenticationResult;
		}
	}
	
	private void _HandleAuthenticationResult(bool success) {
		if(_leaderboardManager != null) {
			// The success argument is ignored; the manager's own flags decide.
			if(_leaderboardManager.authenticationFailed || _leaderboardManager.serviceUnavailable) {
				_DisableButton();
			}	
		}
	}
	
	void OnPress(bool isPressed) {
		// Acts on release (isPressed false), not on press down.
		if(!isPressed) {
			Singleton<EventManager>.Instance.DispatchEvent(new MenuEvent(MenuEvent.SHOW_GAMECENTER));
			
			if(Singleton<SettingsManager>.Instance.useLeaderboard) {
				PlayGameServices.showLeaderboards();
			}
		}
	}
	
	private void _DisableButton() {
		UIButton button = gameObject.GetComponent<UIButton>();
		button.isEnabled = false;
	}
}
