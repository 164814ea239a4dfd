/*
 * Declares two enums: SkillEffectID numbers effects from zero, and SkillKind groups skills into
 * hundreds bands.
 */
using UnityEngine;

public enum SkillEffectID
{
	OrangeAura = 0,
	/// <summary>
	/// Members without a value count up from the one before, so OrangeAuraBall is 1 and PowerUpBall
	/// is 21.
	/// </summary>
	OrangeAuraBall,
	OrangeAuraBallExplode,
	YellowAura,
	YellowAuraBall,
	YellowAuraBallExplode,
	BlueAura,
	BlueAuraBall,
	BlueAuraBallExplode,
	RedAura,
	RedAuraBall,
	RedAuraBallExplode,
	TomahawkArrow,
	TomahawkExplode,
	WindStop,
	WindPowerUp,
	WindPowerDown,
	WindDirectionReset,
	MizukiriBall,
	LeafThroughBall,
	ShotGaugeSlow,
	PowerUpBall,
}

public enum SkillKind
{
	None = 0,

	// スリングショット
	TomahawkShot = 101,

	// 風スキル
	WindStop = 201,
	/// <summary>
	/// Continues from WindStop's 201, so WindPowerUp is 202 and WindDirectionReset is 204.
	/// </summary>
	WindPowerUp,
	WindPowerDown,
	WindDirectionReset,

	// パター
	PuttingLine = 301,

	// ボーナス
	PowerParamUp = 401,
	/// <summary>
	/// Counts up from 401, so StabilityParamUp is 404.
	/// </summary>
	ControlParamUp,
	SpinParamUp,
	StabilityParamUp,

	// ポイントアップ
	PlayPointUp = 501,

	// 霧切ショット
	MizukiriShot = 601,

	// 葉通しショット
	LeafThroughShot = 602,

	// ショットゲージ減速
	ShotGaugeSlow = 701,

	// パワーアップショット
	PowerUpShot = 801,

	// バンカークラブショット
	BunkerClubShot = 901,
}
