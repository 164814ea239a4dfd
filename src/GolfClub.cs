/*
 * Builds one club's playing values from a GolfClubParam and a player power value, then answers
 * type checks and shot-distance lookups. The constructor's order matters: ReadParam copies and
 * scales the raw fields, ApplyPowerParam adds the player's bonus on top of the scaled Power, and
 * UpdateShotDistanceInfo picks the distance table for the raw power value. Distance,
 * GetShotDistance and GetShotPower all go through the table chosen in that last step.
 */
using UnityEngine;

public class GolfClub
{
    public GolfClub(GolfClubParam param, int playerPowerParam)
    {
        // Must be set before ApplyPowerParam, which asks this master for the bonus power.
        playerParameter = PlayerParamMaster.Instance;
        powerParam = playerPowerParam;
        ReadParam(param);
        // Runs after ReadParam because it reads PowerReflectionRatio and adds to the Power that
        // ReadParam set.
        ApplyPowerParam();
        // Passes the unscaled player value, not the club-weighted one used for Power.
        UpdateShotDistanceInfo();
    }

    public GolfClubEnum Club { get; set; }
    public GolfClubType Type { get; set; }
    public ShotDistanceClubInfo ShotDistanceClubInfo { get; set; }
    public float Power { get; set; }
    public float Loft { get; set; }
    public float Spin { get; set; }
    public float NiceShotRange { get; set; }
    public float NiceShotRangeOnBunker { get; set; }
    public float PowerReflectionRatio { get; set; }
    public float HighCurveReflectionRatio { get; set; }
    public float LowCurveReflectionRatio { get; set; }
    public float SideCurveReflectionRatio { get; set; }
    private int powerParam;
    public PlayerParamMaster playerParameter;
    private ShotDistancePowerInfo shotDistanceInfo;

    /// <summary>
    /// Raw inspector power is stored in hundredths, so a param power of 250 becomes 2.5.
    /// </summary>
    private static readonly float powerParamRatio = 0.01f;
    /// <summary>
    /// Raw spin is scaled by one ten-thousandth, so 3000 becomes 0.3.
    /// </summary>
    private static readonly float spinParamRatio = 0.0001f;

    public void ReadParam(GolfClubParam param)
    {
        this.Club = param.GetClubEnum();
        this.Type = GolfClub.GetClubType(this.Club);
        this.ShotDistanceClubInfo = param.shotDistanceClubInfo;
        this.Power = param.power * powerParamRatio;
        this.Loft = param.loft;
        this.Spin = param.spin * spinParamRatio;
        this.NiceShotRange = param.niceShotRange;
        this.NiceShotRangeOnBunker = param.niceShotRangeOnBunker;
        this.PowerReflectionRatio = param.powerReflectionRatio;
        this.HighCurveReflectionRatio = param.highCurveReflectionRatio;
        this.LowCurveReflectionRatio = param.lowCurveReflectionRatio;
        this.SideCurveReflectionRatio = param.sideCurveReflectionRatio;
    }

    /// <summary>
    /// Groups the enum into the coarser types used by the Is* checks; any value not listed, such as
    /// an integer cast to the enum, reaches the throw below.
    /// </summary>
    public static GolfClubType GetClubType(GolfClubEnum club)
    {
        switch (club)
        {
            case GolfClubEnum.Wood1:
            case GolfClubEnum.Wood2:
            case GolfClubEnum.Wood3:
                return GolfClubType.Wood;
            case GolfClubEnum.Iron2:
            case GolfClubEnum.Iron3:
            case GolfClubEnum.Iron4:
            case GolfClubEnum.Iron5:
                return GolfClubType.LongIron;
            case GolfClubEnum.Iron6:
            case GolfClubEnum.Iron7:
            case GolfClubEnum.Iron8:
            case GolfClubEnum.Iron9:
                return GolfClubType.ShortIron;
            case GolfClubEnum.PitchingWedge:
                return GolfClubType.PitchingWedge;
            case GolfClubEnum.SandWedge:
                return GolfClubType.SandWedge;
            case GolfClubEnum.Putter:
                return GolfClubType.Putter;
        }
        throw new System.Exception("Unexpected golf club enum");
    }

    /// <summary>
    /// Full-power (1.0) straight shot, reduced to the length of the returned vector.
    /// </summary>
    public float Distance
    {
        get
        {
            return GetShotDistance(1f, SHOT_CURVE_DATA.Straight.code).magnitude;
        }
    }

    public Vector3 GetShotDistance(float power, int curveId)
    {
        return shotDistanceInfo.GetDistance(curveId, power);
    }

    public float GetShotPower(float distance)
    {
        // Inverse of GetShotDistance, and it always uses the straight curve, whatever curve the
        // shot will use.
        return shotDistanceInfo.GetPower(SHOT_CURVE_DATA.Straight.code, distance);
    }

    /// <summary>
    /// The player value is weighted per club and rounded to an integer before the master is asked
    /// for a bonus. For example, a value of 80 with ratio 0.5 gives 40, and a returned bonus of 15
    /// adds 0.15 to Power. Mathf.RoundToInt sends an exact .5 to the even integer, so 22.5 becomes
    /// 22.
    /// </summary>
    void ApplyPowerParam()
    {
        var clubPowerParam = Mathf.RoundToInt(powerParam * PowerReflectionRatio);
        var addPower = playerParameter.GetAdditionalGolfClubPower(clubPowerParam);
        Power += addPower * powerParamRatio;
    }

    void UpdateShotDistanceInfo()
    {
        // With no club info the table stays unassigned, so the distance lookups have nothing to
        // read from.
        if (this.ShotDistanceClubInfo == null)
        {
            return;
        }
        shotDistanceInfo = this.ShotDistanceClubInfo.GetShotDistancePowerInfo(powerParam);
    }

    #region ClubTypeInfo

    public bool IsWood()
    {
        return IsWood(this.Type);
    }

    public static bool IsWood(GolfClubType type)
    {
        return type == GolfClubType.Wood;
    }

    public static bool IsWood(GolfClubEnum club)
    {
        return IsWood(GolfClub.GetClubType(club));
    }

    public bool IsIron()
    {
        return IsIron(this.Type);
    }

    public static bool IsIron(GolfClubType type)
    {
        // True for both iron groups; the GolfClubEnum overloads share GetClubType's exception for
        // unlisted values.
        return IsShortIron(type) || IsLongIron(type);
    }

    public static bool IsIron(GolfClubEnum club)
    {
        return IsIron(GolfClub.GetClubType(club));
    }

    public bool IsWedge()
    {
        return IsWedge(this.Type);
    }

    public static bool IsWedge(GolfClubType type)
    {
        // Covers only the pitching and sand wedges, which GetClubType treats as separate types.
        return IsPitchingWedge(type) || IsSandWedge(type);
    }

    public static bool IsWedge(GolfClubEnum club)
    {
        return IsWedge(GolfClub.GetClubType(club));
    }

    public bool IsPutter()
    {
        return IsPutter(this.Type);
    }

    public static bool IsPutter(GolfClubType type)
    {
        return type == GolfClubType.Putter;
    }

    public static bool IsPutter(GolfClubEnum club)
    {
        return IsPutter(GolfClub.GetClubType(club));
    }

    public bool IsShortIron()
    {
        return IsShortIron(this.Type);
    }

    public static bool IsShortIron(GolfClubType type)
    {
        return type == GolfClubType.ShortIron;
    }

    public static bool IsShortIron(GolfClubEnum club)
    {
        return IsShortIron(GolfClub.GetClubType(club));
    }

    public bool IsLongIron()
    {
        return IsLongIron(this.Type);
    }

    public static bool IsLongIron(GolfClubType type)
    {
        return type == GolfClubType.LongIron;
    }

    public static bool IsLongIron(GolfClubEnum club)
    {
        return IsLongIron(GolfClub.GetClubType(club));
    }

    public bool IsPitchingWedge()
    {
        return IsPitchingWedge(this.Type);
    }

    public static bool IsPitchingWedge(GolfClubType type)
    {
        return type == GolfClubType.PitchingWedge;
    }

    public static bool IsPitchingWedge(GolfClubEnum club)
    {
        return IsPitchingWedge(GolfClub.GetClubType(club));
    }

    public bool IsSandWedge()
    {
        return IsSandWedge(this.Type);
    }

    public static bool IsSandWedge(GolfClubType type)
    {
        return type == GolfClubType.SandWedge;
    }

    public static bool IsSandWedge(GolfClubEnum club)
    {
        return IsSandWedge(GolfClub.GetClubType(club));
    }
    #endregion
}
