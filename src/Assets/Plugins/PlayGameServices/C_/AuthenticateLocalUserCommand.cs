/*
 * Wraps Unity's Social local-user authentication as a queued command. It completes with SUCCESS
 * and the authenticated local user, or with FAILED and no result.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class AuthenticateLocalUserCommand : AbstractCommand
{   
	public AuthenticateLocalUserCommand(CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
	}

	public override void Execute()
	{
		Social.localUser.Authenticate(_HandleResult);
	}

	private void _HandleResult(bool success)
	{
		if (success)
		{
			_CommandDone(SUCCESS, Social.localUser);
		}
		else
		{
			_CommandDone(FAILED);
		}
	}
}
