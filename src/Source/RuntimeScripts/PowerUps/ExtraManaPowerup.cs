/*
 * Instant power-up that adds one mana, clamped to MaxMana, and is offered only when mana is 1 or
 * less and the power-ups-unlocked objective is complete.
 */
using UnityEngine;


public class ExtraManaPowerup : InstantPowerUp
{
    private const int _MANA_INCREASE = 1;

    private ObjectivePowerUpsUnlocked _powerupsUnlockedTarget;

	public ExtraManaPowerup() : base("INSTANT_EXTRA_MANA")
	{
        _instant = true;

        // The objective is created once here and its isCompleted flag is read on every
        // availability check.
        _powerupsUnlockedTarget = new ObjectivePowerUpsUnlocked(1);
	}

    protected override bool _Execute()
    {

        if (Singleton<VarManager>.Instance.GetVar<int>("Mana") == Singleton<VarManager>.Instance.GetVar<int>("MaxMana"))
            return true;

        // The step is cut to the room left below MaxMana; if Mana already exceeds MaxMana the step
        // turns negative and the check below adds nothing.
        int realIncrement = _MANA_INCREASE;
        if (Singleton<VarManager>.Instance.GetVar<int>("Mana") + realIncrement > Singleton<VarManager>.Instance.GetVar<int>("MaxMana"))
        {
            realIncrement = Singleton<VarManager>.Instance.GetVar<int>("MaxMana") - Singleton<VarManager>.Instance.GetVar<int>("Mana");
        }

        if (realIncrement > 0)
        {
            Singleton<VarManager>.Instance.AddToVar<int>("Mana", realIncrement);

            // EXTRA_MANA is sent only when mana actually rose.
            Singleton<EventManager>.Instance.DispatchEvent(new PowerUpEvent(PowerUpEvent.EXTRA_MANA, null));
        }
        return true;
        
	}

    protected override void _DispatchUsedEvent()
    {

    }

    protected override bool _GetIsAvailable()
    {
        return (Singleton<VarManager>.Instance.GetVar<int>("Mana") <= 1) && _powerupsUnlockedTarget.isCompleted;
    }
}
