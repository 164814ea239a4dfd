using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's parameter tables, loaded as the main asset of the "MasterData/PlayerParamMaster"
/// bundle.
/// </summary>
public class PlayerParamMaster : ScriptableObject
{
	static PlayerParamMaster instance;

	public static PlayerParamMaster Instance
	{
		get
		{
			if (instance == null)
			{
				instance = CreateInstance<PlayerParamMaster>();
			}
			return instance;
		}
	}

	public void UpdatePlayerParamMaster(Action onComplete)
	{
		AssetLoader.LoadAsync("MasterData/PlayerParamMaster", AssetKind.MasterData, load =>
		{
			if (!string.IsNullOrEmpty(load.ErrorMsg))
			{
				throw new Exception("[PLAYER PARAM] " + load.ErrorMsg);
			}
			instance = (PlayerParamMaster)load.GetMainAsset();
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	/// <summary>
	/// A level of the parameters: from a parameter's figure on, what it gives. Skill power gives
	/// the MP, spin the spin's limit, stability the shot line, the power torque and the nice-shot
	/// range, power the clubs' power.
	/// </summary>
	[Serializable]
	public class Level
	{
		public int param;
		public int maxMp;
		public int restoreMp;
		public int spinPowerLimit;
		public float shotLineRenderTime;
		public float shotPowerTorque;
		public float niceShotRange;
		public int golfClubPower;
	}

	/// <summary>The levels, their figures rising.</summary>
	public List<Level> levels = new List<Level>();

	Level ByParam(int value)
	{
		Level found = levels[0];
		foreach (var level in levels)
		{
			if (level.param <= value)
			{
				found = level;
			}
		}
		return found;
	}

	public int GetLevel(MAIN_PARAMETER parameter, int value)
	{
		return levels.IndexOf(ByParam(value)) + 1;
	}

	public int GetMaxLevel(MAIN_PARAMETER parameter)
	{
		return levels.Count;
	}

	public int GetParamByLevel(MAIN_PARAMETER parameter, int level)
	{
		return levels[level - 1].param;
	}

	public int GetMaxMp(int skillPower)
	{
		return ByParam(skillPower).maxMp;
	}

	public int GetRestoreMp(int skillPower)
	{
		return ByParam(skillPower).restoreMp;
	}

	public int GetSpinPowerLimit(int spin)
	{
		return ByParam(spin).spinPowerLimit;
	}

	public float GetShotLineRenderTime(int stability)
	{
		return ByParam(stability).shotLineRenderTime;
	}

	public float GetAdditionalShotPowerTorque(int stability)
	{
		return ByParam(stability).shotPowerTorque;
	}

	public float GetMaxAdditionalShotPowerTorque()
	{
		return levels[levels.Count - 1].shotPowerTorque;
	}

	public float GetAdditionalNiceShotRange(int stability)
	{
		return ByParam(stability).niceShotRange;
	}

	/// <summary>The stability whose level first gives the power torque.</summary>
	public int GetNecessaryStabilityToAddShotPowerTorque(float powerTorque)
	{
		var level = levels.Find(l => l.shotPowerTorque >= powerTorque) ?? levels[levels.Count - 1];
		return level.param;
	}

	public int GetAdditionalGolfClubPower(int power)
	{
		return ByParam(power).golfClubPower;
	}
}
