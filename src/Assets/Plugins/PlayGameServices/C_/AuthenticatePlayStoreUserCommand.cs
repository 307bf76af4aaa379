/*
 * Authenticates through the Play Games plugin as a command. Execute subscribes to GPGManager's two
 * authentication events and starts sign-in. Whichever event fires first unhooks both handlers and
 * finishes the command; on success it wraps the local player info in an ILocalUser adapter.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class AuthenticatePlayStoreUserCommand : AbstractCommand
{
	public AuthenticatePlayStoreUserCommand(CommandCallback resultCallbackIn = null, 
	                                        CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
	}
	
	public override void Execute()
	{
		// Handlers are attached before authenticate() is called, so a result raised during that
		// call still reaches this command.
		GPGManager.authenticationSucceededEvent += _HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += _HandleauthenticationFailedEvent;
		PlayGameServices.authenticate();
	}

	private void _HandleauthenticationFailedEvent (string obj)
	{
		Debug.Log("_HandleauthenticationFailedEvent: " + obj);
		GPGManager.authenticationSucceededEvent -= _HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= _HandleauthenticationFailedEvent;
		_CommandDone(FAILED, obj);
	}

	private void _HandleauthenticationSucceededEvent (string obj)
	{
		Debug.Log("_HandleauthenticationSucceededEvent: " + obj);
		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		ILocalUser user = new LocalUserGPGPlayerAdapter(playerInfo);
		GPGManager.authenticationSucceededEvent -= _HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= _HandleauthenticationFailedEvent;
		_CommandDone(SUCCESS, user);
	}
}
