using System.Collections.Generic;

/// <summary>
/// The scenarios' lines; a scenario is the lines of one name, in table order.
/// </summary>
public class ScenarioTable : MasterTable<SCENARIO_DATA>
{
	public List<SCENARIO_DATA> GetScenario(string name)
	{
		return rows.FindAll(row => row.name == name);
	}
}
