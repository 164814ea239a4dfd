using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A master data table: the rows of one kind, loaded by MasterDataManager.
/// </summary>
public abstract class MasterTable<TRow> : ScriptableObject
{
	public List<TRow> rows = new List<TRow>();

	/// <summary>The rows in a new list, which the caller may filter.</summary>
	public List<TRow> All()
	{
		return new List<TRow>(rows);
	}
}
