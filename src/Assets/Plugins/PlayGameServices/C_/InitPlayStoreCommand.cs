/*
 * Execute completes with SUCCESS at once, with no result, and does nothing else.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class InitPlayStoreCommand : AbstractCommand
{
	public InitPlayStoreCommand(CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
	}

	public override void Execute()
	{
		_CommandDone(SUCCESS);
	}
}
