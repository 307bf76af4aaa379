/*
 * Instant power-up that restores one point of health, offered only when the health upgrade level
 * is at least 2 and health is below its maximum.
 */
using UnityEngine;


public class ExtraHealthPowerup : InstantPowerUp
{
	public ExtraHealthPowerup() : base("INSTANT_EXTRA_HEALTH")
	{
        _instant = true;
	}

    protected override bool _Execute()
    {

        // At full health nothing happens, yet success is still reported, so the pickup counts as
        // used.
        if (Singleton<VarManager>.Instance.GetVar<int>("Health") == Singleton<VarManager>.Instance.GetVar<int>("MaxHealth")) return true;

        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.EXTRA_LIFE, null));
        Singleton<VarManager>.Instance.AddToVar<int>("Health", 1);

        return true;
        
	}

    protected override void _DispatchUsedEvent()
    {

    }

    protected override bool _GetIsAvailable()
    {
        return (Singleton<VarManager>.Instance.GetVar<int>("UpgradableHealth") >= 2) &&
            (Singleton<VarManager>.Instance.GetVar<int>("Health") < Singleton<VarManager>.Instance.GetVar<int>("MaxHealth"));
    }

}
