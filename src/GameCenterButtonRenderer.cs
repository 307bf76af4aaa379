/*
 * Shows either the leaderboard button or an authentication notice, depending on whether the
 * leaderboard implementation is an online one and how its authentication went. Start finds both
 * children, hides the button and picks the first view from authenticationFailed. Each later
 * AuthenticationResult callback switches between the two views. Clicking the button opens the
 * leaderboard for the current world.
 */
using UnityEngine;

public class GameCenterButtonRenderer : MonoBehaviour
{
	GameObject _gameCenterButton;
	GameObject _authenticationLabel;
	UIButtonDelegate _gameCenterButtonDelegate;
	IOnlineLeaderboardManager _onlineLeaderboardManager;
	
	// Use this for initialization
	void Start() 
	{
		_gameCenterButton 		= ZentaVel.FindChildByName ( gameObject, "BtnGameCenter" );
		_authenticationLabel 	= ZentaVel.FindChildByName ( gameObject, "AuthenticationLabel" );
		_gameCenterButtonDelegate = _gameCenterButton.AddComponent<UIButtonDelegate>();
		_gameCenterButtonDelegate.OnClickEvent += _HandleGameCenterClick;
		_gameCenterButtonDelegate.includeChildren = true;
		_gameCenterButton.SetActive ( false );
		if ( Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation != null &&
			Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation is IOnlineLeaderboardManager )
		{
			_onlineLeaderboardManager = (IOnlineLeaderboardManager)(object)Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation;
			_onlineLeaderboardManager.AuthenticationResult += _HandleAuthenticationResult;
			// An online manager that has not failed is treated as usable straight away, before any
			// result arrives.
			if ( _onlineLeaderboardManager.authenticationFailed )
			{
				_DisableGameCenter(); // in case authentication was already called!
			}
			else
			{
				_EnableGameCenter();
			}
		}
		else
		{
			_DisableGameCenter();
		}
	}
	
	void OnDestroy()
	{
		if ( _gameCenterButtonDelegate != null )
		{
			_gameCenterButtonDelegate.OnClickEvent -= _HandleGameCenterClick;
		}
		if ( _onlineLeaderboardManager != null )
		{
			_onlineLeaderboardManager.AuthenticationResult -= _HandleAuthenticationResult;
		}
	}
	
	void _EnableGameCenter()
	{
		_authenticationLabel.SetActive( false );
		_gameCenterButton.SetActive( true );
	}
	
	void _DisableGameCenter()
	{
		_gameCenterButton.SetActive( false );
		UILanguageLabel uiLL = _authenticationLabel.GetComponent<UILanguageLabel>();
		// The notice reads SERVICE_UNAVAILABLE when the online manager reports its service
		// unavailable; otherwise, including when there is no online manager, it shows the
		// authentication prompt.
		if ( _onlineLeaderboardManager != null && _onlineLeaderboardManager.serviceUnavailable )
		{
			uiLL.languageID = "SERVICE_UNAVAILABLE";
		}
		else
		{
			uiLL.languageID = "AUTHENTICATION_NOTIFICATION";
		}
		uiLL.UpdateLabel();
		_authenticationLabel.SetActive( true );
	}
	
	void _HandleAuthenticationResult( bool success )
	{
		if ( success == true )
		{
			_EnableGameCenter();
		}
		else
		{
			_DisableGameCenter();
		}
	}
	
	void _HandleGameCenterClick ( BaseEvent e )
	{
		// The leaderboard id combines the current world's id with the base id from settings, so it
		// changes with the current world.
		Singleton<LeaderboardManager>.Instance.ShowLeaderboard( Singleton<WorldManager>.Instance.currentWorld.id + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId );
	}
}
