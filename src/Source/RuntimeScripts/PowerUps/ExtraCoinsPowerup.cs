/*
 * Instant power-up that spawns a coin sprite at the pickup position, floats it two units upward
 * over half a second, and adds 250 to both coin-earned counters.
 */
using System.Collections;
using UnityEngine;

public class ExtraCoinsPowerup : InstantPowerUp
{
    private int _coins = 250;

    public ExtraCoinsPowerup() : base("INSTANT_EXTRA_COINS")
	{
        _instant = true;
	}

    protected override bool _Execute()
    {

        GameObject coin = Singleton<ResourceManager>.Instance.InstantiateByName("COIN", _pickupPosition, null);

        Hashtable map = new Hashtable();
        map.Add("time", .5f);
        map.Add("y", 2);
        map.Add("oncomplete", "removeCoin");
        // iTween calls removeCoin on the coin itself when the move ends.
        map.Add("oncompletetarget", coin);
        iTween.MoveAdd(coin, map);

        Singleton<VarManager>.Instance.AddToVar<int>("CoinsEarned", _coins);
        Singleton<VarManager>.Instance.AddToVar<int>("CoinsEarnedInCheckpoins", _coins);

        return true;
    }

    protected override void _DispatchUsedEvent()
    {
    }
}
