// Master data: one asset bundle per table, at "MasterData/<table class>", whose main asset is the
// table itself in the engine's bundle format:
//   {"mainAsset": {"type": "HoleTable", "fields": {"rows": [{"code": 1, ...}, ...]}}}
// To add a table: a row class named as the data names it (HOLE_DATA) with public fields named as the
// data's keys, a class "XxxTable : MasterTable<XXX_DATA>" with the lookups its callers use, and the
// bundle in stubs/Server/seed.json under "bundles" -> "MasterData/XxxTable". UpdateMasterData finds
// every MasterTable class by itself, so this file does not change; Get<XxxTable>() returns the table.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MasterDataManager
{
	static readonly MasterDataManager instance = new MasterDataManager();

	public static MasterDataManager Instance
	{
		get { return instance; }
	}

	readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();

	/// <summary>Loads every table; a table that fails to load throws.</summary>
	public void UpdateMasterData(Action onComplete)
	{
		var paths = typeof(MasterDataManager).Assembly.GetTypes()
			.Where(type => !type.IsAbstract && IsTable(type))
			.Select(type => "MasterData/" + type.Name);
		AssetLoader.LoadAsync(paths, AssetKind.MasterData, loads =>
		{
			foreach (var load in loads)
			{
				if (!string.IsNullOrEmpty(load.ErrorMsg))
				{
					throw new Exception("[MASTER DATA] " + load.AssetPath + " " + load.ErrorMsg);
				}
				var table = load.GetMainAsset();
				tables[table.GetType()] = table;
			}
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	static bool IsTable(Type type)
	{
		for (var t = type.BaseType; t != null; t = t.BaseType)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(MasterTable<>)) return true;
		}
		return false;
	}

	/// <summary>The loaded table, or null before UpdateMasterData.</summary>
	public T Get<T>() where T : class
	{
		object table;
		tables.TryGetValue(typeof(T), out table);
		return table as T;
	}

	public ITEM_DATA GetItemData(int code)
	{
		return Get<ItemTable>().Get(code);
	}
}
