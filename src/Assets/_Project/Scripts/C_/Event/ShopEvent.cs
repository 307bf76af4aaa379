/*
 * Purchase event carrying currency and amount as public, writable strings alongside BaseEvent's
 * type and data.
 */
using UnityEngine;

public class ShopEvent : BaseEvent
{
	public string currency;
	public string amount;
	
	static public string PURCHASE = "PURCHASE";

	public ShopEvent(string eventTypeIn, string currencyIn, string amountIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
		currency = currencyIn;
		amount = amountIn;
	}
}
