using UnityEngine;
using System.Collections.Generic;

// Adds where the player is: the current world's id, the number of its current level and the current world level's id
// (e.g. "WORLD_1", "1", "WORLD_1_1"), each under its parameter name when one is given.
public class AnalyticsCurrentWorldLevelParser : AbstractAnalyticsEventParser {
	private string _worldParameterName;
	private string _levelParameterName;
	private string _worldLevelParameterName;

	public AnalyticsCurrentWorldLevelParser(string worldParameterName, string levelParameterName, string worldLevelParameterName) {
		_worldParameterName = worldParameterName;
		_levelParameterName = levelParameterName;
		_worldLevelParameterName = worldLevelParameterName;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		World world = Singleton<WorldManager>.Instance.currentWorld;

		if(world != null) {
			if(!string.IsNullOrEmpty(_worldParameterName)) {
				parameters[_worldParameterName] = world.id;
			}

			WorldLevel level = world.currentLevel;

			if(level != null) {
				if(!string.IsNullOrEmpty(_levelParameterName)) {
					parameters[_levelParameterName] = (VarManager.Instance.GetVar<int>(world.id) + 1).ToString();
				}

				if(!string.IsNullOrEmpty(_worldLevelParameterName)) {
					parameters[_worldLevelParameterName] = level.id;
				}
			}
		}

		return base.ParseParameters(evt, parameters);
	}
}
