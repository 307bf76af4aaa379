using UnityEngine;
using System.Collections.Generic;
using WB.Missions;

// For a mission event: the mission's id and the number of games it was active for (games played in its world
// since it started), each under its parameter name when one is given; the id is added to the event id if asked.
public class AnalyticsMissionEventParser : AbstractAnalyticsEventParser {
	private string _missionParameterName;
	private string _gamesActiveParameterName;
	private bool _addToEventId;

	public AnalyticsMissionEventParser(string missionParameterName, string gamesActiveParameterName, bool addToEventId) {
		_missionParameterName = missionParameterName;
		_gamesActiveParameterName = gamesActiveParameterName;
		_addToEventId = addToEventId;
	}

	public override string ParseId(BaseEvent evt, string id) {
		Mission mission = evt.data as Mission;

		if(_addToEventId && mission != null) {
			id += mission.id;
		}

		return base.ParseId(evt, id);
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		Mission mission = evt.data as Mission;

		if(mission != null) {
			if(!string.IsNullOrEmpty(_missionParameterName)) {
				parameters[_missionParameterName] = mission.id;
			}

			if(!string.IsNullOrEmpty(_gamesActiveParameterName)) {
				int gamesPlayed = (int)VarManager.Instance.GetVarFloat(mission.worldName + "GamesPlayed" + StatName._TOTAL);
				int startedAtGame = VarManager.Instance.GetVar<int>(mission.id + StatName._STARTED_AT_GAME);
				parameters[_gamesActiveParameterName] = (gamesPlayed - startedAtGame).ToString();
			}
		}

		return base.ParseParameters(evt, parameters);
	}
}
