using System.Collections.Generic;

/// <summary>
/// The scenario lines, in the order they play.
/// </summary>
public class ScenarioTable : MasterTable<SCENARIO_DATA>
{
	public List<SCENARIO_DATA> GetScenario(string name)
	{
		return rows.FindAll(row => row.name == name);
	}
}
