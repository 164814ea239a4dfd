using UnityEngine;

/// <summary>
/// The default names of new characters.
/// </summary>
public class DefaultCharacterNameTable : MasterTable<DEFAULT_CHARACTER_NAME_DATA>
{
	/// <summary>
	/// One of the gender's names at random; empty when the gender has none.
	/// </summary>
	public static string GetRandomDefaultCharacterName(int gender)
	{
		var names = MasterDataManager.Instance.Get<DefaultCharacterNameTable>().rows.FindAll(row => row.gender == gender);
		if (names.Count == 0)
		{
			return string.Empty;
		}
		return names[Random.Range(0, names.Count)].name;
	}
}
