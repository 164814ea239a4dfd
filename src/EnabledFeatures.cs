/*
 * Lazily created singleton that survives scene loads, fetches the enabled feature flags from the
 * web API and answers queries about them by key. Until a fetch has filled the map, IsLoaded is
 * false, every key reads as disabled, GetFlagInfo returns null and GetFeatureFlagsInfo returns an
 * empty array.
 */
using UnityEngine;

using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using System.Linq;
using System.Collections.Generic;

public class EnabledFeatures : MonoBehaviour
{
	private static EnabledFeatures instance = null;
	public static EnabledFeatures Instance
	{
		get
		{
			if (instance == null)
			{
				// The first access creates the host object, and Awake then keeps it across scene
				// loads.
				GameObject obj = new GameObject("EnabledFeatures");
				instance = obj.AddComponent<EnabledFeatures>();
			}
			return instance;
		}
	}
	
	private Dictionary<string, FeatureFlagInfo> enabledFeatures;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	public Task<ListEnabledFeaturesResponse> GetEnabledFeatures()
	{
		WebAPIManager wam = WebAPIManager.GetInstance();
		WebAPI api = wam.WebAPI;
		
		return api.Interface.ListEnabledFeaturesAsync().OnComplete((t) => {
			if(t.IsCompleted) {
				// Each successful fetch builds a new map, so keys missing from the latest response
				// drop out; a duplicate key makes Add throw.
				enabledFeatures = new Dictionary<string, FeatureFlagInfo>();
				foreach(FeatureFlagInfo f in t.Result.Features) {
					enabledFeatures.Add(f.Key, f);
				}
			}
		});
	}
	
	
	public bool IsLoaded()
	{
		return enabledFeatures != null;
	}
	
	public bool IsFeatureEnabled(string key)
	{
		return IsLoaded() && enabledFeatures.ContainsKey(key);
	}
	
	public FeatureFlagInfo GetFlagInfo(string key)
	{
		if(!IsLoaded()) return null;
		
		FeatureFlagInfo flagInfo = null;
		enabledFeatures.TryGetValue(key, out flagInfo);
		return flagInfo;
	}
	
	public int[] GetFeatureFlagsInfo(string key)
	{
		FeatureFlagInfo flagInfo = GetFlagInfo(key);
		
		if(flagInfo == null || string.IsNullOrEmpty(flagInfo.Extra))
		{
			return new int[0];
		}
		
		// Extra is a comma-separated list of integers, so "3,10,25" gives [3, 10, 25]; an empty
		// part, for example from a trailing comma, or any non-number makes int.Parse throw.
		return flagInfo.Extra.Split(new char[]{ ',' }).Select(n => int.Parse(n)).ToArray();
		
	}
	
}
