using UnityEngine;
using System.Collections.Generic;

// For a purchase: adds the item bought (the event's data) to the event id, and the currency and amount paid as parameters.
public class AnalyticsShopEventParser : AbstractAnalyticsEventParser {
	private string _currencyParameterName;
	private string _amountParameterName;

	public AnalyticsShopEventParser(string currencyParameterName, string amountParameterName) {
		_currencyParameterName = currencyParameterName;
		_amountParameterName = amountParameterName;
	}

	public override string ParseId(BaseEvent evt, string id) {
		if(evt.data != null) {
			id += evt.data.ToString();
		}

		return base.ParseId(evt, id);
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		ShopEvent shopEvent = evt as ShopEvent;

		if(shopEvent != null) {
			parameters[_currencyParameterName] = shopEvent.currency;
			parameters[_amountParameterName] = shopEvent.amount;
		}

		return base.ParseParameters(evt, parameters);
	}
}
