/*
 * Reports FAILED when SettingsManager has social features turned off, and SUCCESS otherwise; it
 * initializes nothing else.
 */
using UnityEngine;

public class InitSocialCommand : AbstractCommand
{
	public InitSocialCommand()
		: base()
	{
	}

	public override void Execute()
	{
        if (!SettingsManager.Instance.useSocialFeatures)
        {
            _CommandDone(AbstractCommand.FAILED);
            return;
        }

        _CommandDone(AbstractCommand.SUCCESS);
	}
}
