/*******************************************************************

		スキルID定義

*******************************************************************/
public enum SkillID
{
	/// <summary>
	/// Zero means no skill.
	/// </summary>
	None    = 0,	// 該当なし
	
	/// <summary>
	/// The hundreds digit groups skills by kind, e.g. 2xx wind and 4xx parameter boosts.
	/// </summary>
	TomahawkShot = 101,
	
	WindStop = 201,
	WindPowerUp = 202,
	WindPowerDown = 203,
	WindDirectionReset = 204,

	PuttingLine = 301,
	
	PowerParamUp = 401,
	ControlParamUp = 402,
	SpinParamUp = 403,
	StabilityParamUp = 404,
	
	PlayPointUp = 501,
	MizukiriShot = 601,
	
	LeafThroughShot = 602,
	ShotGaugeSlow = 701,
	PowerUpShot = 801,
}
