/*
 * Holds one golfer's per-shot state for a live round or a replay: the club set built from
 * equipment stats, the chosen club, the assisted shot power, the aim and the estimated landing
 * point. Stats combine equipment values with bonuses from the single active skill, and changing
 * that skill can rebuild the club set. Auto-aim runs from UpdateShotAssist through SetShotAngle
 * and SelectClub into the power and club setters, each firing its change event, and
 * UpdateEstimatedLandingPoint then projects the shot onto the ground. MP lives in a replay field
 * or a live field of CharacterInfo, with BeforeMp holding the value before a restore. Animation
 * cues reach the avatar through SendMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class GolfPlayer
{
  /// <summary>
  /// Remaining distance below which AutoSelectShotStatus gives a ball on the collar the putter, in
  /// the same units as BallBehaviour.RemainDistance.
  /// </summary>
  private const float preferentialPutterDistance = 10f;

  public event Action<GolfPlayer> onChangeGolfClub;

  public event Action<GolfPlayer> onChangeShotAngle;

  public event Action<GolfPlayer> onChangeAssistedShotPower;

  public event Action<GolfPlayer> onUpdateEstimatedLandingPoint;

  public event Action<GolfPlayer> onUseSkillCount;

  private GolfClub currentClub;

  /// <summary>
  /// Clubs allowed for the ball's current lie, sorted longest Distance first and rebuilt by
  /// UpdateCurrentClubList; MaxDistanceGolfClub and SelectClub both rely on this order.
  /// </summary>
  private List<GolfClub> currentClubList;

  /// <summary>
  /// Fraction of full power for the next shot; the computed paths clamp it to 0..1, and SetGolfClub
  /// can reset it to 1.
  /// </summary>
  private float assistedShotPower;

  public bool IsAutoPutting;

  private AvatarModel avatarModel;

  private Transform ballTransform;

  private PlayerParamMaster playerParameter;

  public ReplayData ReplayData { get; set; }

  public bool IsReplay
  {
    get
    {
      return this.ReplayData != null;
    }
  }

  public bool IsNightmarePlayer
  {
    get
    {
      // Nightmare mode does not apply to replays
      return Eagle.GameMode.IsNightmare && !this.IsReplay;
    }
  }

  public ClubSet ClubSet { get; private set; }

  public BallBehaviour GolfBall { get; private set; }

  public GameObject Avatar { get; private set; }

  public GolfClub CurrentClub
  {
    get
    {
      return this.currentClub;
    }
    set
    {
      // The event fires on every assignment, even when the same club is assigned again; SelectClub
      // checks for that case itself.
      this.currentClub = value;
      if (this.onChangeGolfClub != null)
      {
        this.onChangeGolfClub(this);
      }
    }
  }

  public List<GolfClub> CurrentClubList
  {
    get
    {
      return this.currentClubList;
    }
  }

  public GolfClub MaxDistanceGolfClub
  {
    get
    {
      // Index 0 is the club with the greatest Distance because the list is sorted descending; an
      // empty list makes this indexer throw.
      return this.currentClubList[0];
    }
  }

  public float AssistedShotPower
  {
    get
    {
      return this.assistedShotPower;
    }
    set
    {
      this.assistedShotPower = value;
      if (this.onChangeAssistedShotPower != null)
      {
        this.onChangeAssistedShotPower(this);
      }
    }
  }

  public bool IsAllowPutter
  {
    get
    {
      // The putter is excluded on the tee, in a bunker, or while a shot skill is active.
      return !(this.GolfBall.IsOnTee() || this.GolfBall.IsOnBunker() || this.IsShotSkill);
    }
  }

  public bool IsAllowWood
  {
    get
    {
      // Woods are excluded in a bunker and on the green.
      return !(this.GolfBall.IsOnBunker() || this.GolfBall.IsOnGreen());
    }
  }

  public bool IsShotSkill
  {
    get
    {
      return this.UseSkill == null ? false : this.UseSkill.IsShotSkill();
    }
  }

  public SHOT_CURVE_DATA ShotCurveType { get; set; }

  public Vector3 EstimatedLandingPoint { get; set; }

  public AvatarModel Model
  {
    get
    {
      return this.avatarModel;
    }
  }

  public Vector3 BallPosition
  {
    get
    {
      return this.ballTransform.position;
    }
  }

  public Vector3 NextShotPoint
  {
    get
    {
      return GolfCourse.GetShotPathPoint(this.ClubSet, this.GolfBall);
    }
  }

  public CharacterInfo CharacterInfo { get; private set; }

  public CharacterEquipmentInfo EquipmentInfo { get; private set; }

  public SkillInfo UseSkill { get; private set; }

  public int SkillCountRemain { get; set; }

  public void UseSkillCount()
  {
    // At zero the count stays put and no event fires, so this method never drives the count below
    // zero.
    if (this.SkillCountRemain <= 0)
    {
      return;
    }
    --this.SkillCountRemain;
    if (this.onUseSkillCount != null)
    {
      this.onUseSkillCount(this);
    }
  }

  public bool IsBunkerAdvantageClub
  {
    get
    {
      // A sand wedge always qualifies; otherwise the active skill can grant the bunker advantage
      // to the current club.
      if (this.CurrentClub.IsSandWedge())
      {
        return true;
      }
      return this.UseSkill != null && this.UseSkill.IsBunkerClubShot(this.CurrentClub.Club);
    }
  }

  public int Mp
  {
    get
    {
      // Replays read and write CharacterInfo.Mp and live play uses PrefsMp, so the two kinds of
      // run never share an MP value.
      return this.IsReplay ? this.CharacterInfo.Mp : this.CharacterInfo.PrefsMp;
    }
    set
    {
      if (this.IsReplay)
      {
        this.CharacterInfo.Mp = value;
      }
      else
      {
        this.CharacterInfo.PrefsMp = value;
      }
    }
  }

  /// <summary>
  /// MP as it was before the last RestoreMP; Scorerer.AddMpRecoverPlayPoint subtracts it from Mp to
  /// find how much was restored.
  /// </summary>
  public int BeforeMp { get; set; }

  public int Power
  {
    get
    {
      // Each stat is the equipment value plus any bonus from the active skill, so the results
      // change when SetSkill or ClearSkill runs.
      return this.EquipmentInfo.calculator.Power + this.GetPowerParamUp();
    }
  }

  public int Control
  {
    get
    {
      return this.EquipmentInfo.calculator.Control + this.GetControlParamUp();
    }
  }

  public int Spin
  {
    get
    {
      return this.EquipmentInfo.calculator.Spin + this.GetSpinParamUp();
    }
  }

  public int Stability
  {
    get
    {
      return this.EquipmentInfo.calculator.Stability + this.GetStabilityParamUp();
    }
  }

  public int SkillPower
  {
    get
    {
      return this.EquipmentInfo.calculator.SkillPower;
    }
  }

  public int MaxMp
  {
    get
    {
      // Both MP capacity and the amount restored per RestoreMP scale with SkillPower through the
      // shared parameter table.
      return this.playerParameter.GetMaxMp(this.SkillPower);
    }
  }

  public int RestoreMp
  {
    get
    {
      return this.playerParameter.GetRestoreMp(this.SkillPower);
    }
  }

  public int SpinPowerLimit
  {
    get
    {
      return this.playerParameter.GetSpinPowerLimit(this.Spin);
    }
  }

  public float ShotLineRenderTime
  {
    get
    {
      return this.playerParameter.GetShotLineRenderTime(this.Stability);
    }
  }

  public float AdditionalPowerTorque
  {
    get
    {
      return this.playerParameter.GetAdditionalShotPowerTorque(this.Stability);
    }
  }

  public float MaxAdditionalPowerTorque
  {
    get
    {
      return this.playerParameter.GetMaxAdditionalShotPowerTorque();
    }
  }

  public float AdditionalNiceShotRange
  {
    get
    {
      return this.playerParameter.GetAdditionalNiceShotRange(this.Stability);
    }
  }

  public List<SkillInfo> UseableSkillList
  {
    get
    {
      return this.EquipmentInfo.GetUseableSkillList();
    }
  }

  public GolfPlayer(BallBehaviour ball, GameObject avatar, CharacterEquipmentInfo equipmentInfo, CharacterInfo characterInfo)
  {
    // GolfBall must be assigned before SetupClubSet because the allowed club list reads the ball's
    // lie; CurrentClub is still null here, so SetupClubSet stops after building the list.
    this.CharacterInfo = characterInfo;
    this.EquipmentInfo = equipmentInfo;
    this.GolfBall = ball;
    this.SetupClubSet();
    this.Avatar = avatar;
    // With no avatar the model stays unset, so later calls through Model, the visibility setters
    // or SendMessage need an avatar to be present.
    if (this.Avatar != null)
    {
      this.Avatar.SendMessage("SetPlayer", this);
      this.avatarModel = this.Avatar.GetComponent<AvatarModel>();
    }
    this.ShotCurveType = SHOT_CURVE_DATA.Straight;
    this.ballTransform = this.GolfBall.transform;
    this.GolfBall.CupPosition = GolfCourse.CupPosition;
    // BeforeMp starts equal to the current MP, so no recovery is counted before the first restore.
    this.BeforeMp = this.Mp;
    this.playerParameter = PlayerParamMaster.Instance;
  }

  public void RotateShotAngle(float degree)
  {
    // Unlike the private SetShotAngle, a manual rotation also moves the estimated landing point.
    this.GolfBall.ShotAngle += degree;
    if (this.onChangeShotAngle != null)
    {
      this.onChangeShotAngle(this);
    }
    this.UpdateEstimatedLandingPoint();
  }

  public void SetAvatarVisible(bool visible)
  {
    this.Model.SetVisible(visible);
  }

  public void SetGolfClubVisible(bool visible)
  {
    this.Model.SetPlayerGolfClub(visible ? this.CurrentClub : null);
  }

  public void SetGolfBallVisible(bool visible)
  {
    this.GolfBall.renderer.enabled = visible;
  }

  public void SetHeightGridVisible(bool visible)
  {
    this.avatarModel.SetHeightGridActive(visible);
  }

  public void SetGolfClub(GolfClubEnum golfClub, bool resetPower)
  {
    // Power is reset before the approach check so an approach shot can overwrite it with a value
    // fitted to the distance.
    if (resetPower)
    {
      this.AssistedShotPower = 1f;
    }
    // For approach shots the power is fitted to the horizontal distance to NextShotPoint using the
    // newly chosen club, before CurrentClub changes, so the landing point below uses both new
    // values.
    if (GolfEngine.IsApproachShot(this.GolfBall))
    {
      this.UpdateAssistedShotPower(this.NextShotPoint - this.BallPosition, golfClub);
    }
    this.CurrentClub = this.ClubSet.Get(golfClub);
    this.UpdateEstimatedLandingPoint();
  }

  public void RecalcParameters()
  {
    this.SetupClubSet();
  }

  public void SetGolfClub(GolfClubEnum golfClub)
  {
    this.SetGolfClub(golfClub, false);
  }

  private void SetupClubSet()
  {
    // Power already includes skill bonuses, so an active power skill yields a longer-hitting set.
    this.ClubSet = global::ClubSet.SetupClubSet(this.Power);
    this.UpdateCurrentClubList();
    // Re-selecting by enum swaps CurrentClub for the matching club of the new set and refreshes
    // the landing point; on the first build there is no club yet.
    if (this.CurrentClub == null)
    {
      return;
    }
    this.SetGolfClub(this.CurrentClub.Club);
  }

  private void UpdateCurrentClubList()
  {
    // The negated permissions go to ClubSet.GetList, and the result is ordered from longest to
    // shortest Distance.
    this.currentClubList = this.ClubSet.GetList(!this.IsAllowPutter, !this.IsAllowWood).OrderByDescending(c => c.Distance).ToList<GolfClub>();
  }

  public Vector3 GetCurrentClubShotDistance()
  {
    return this.CurrentClub.GetShotDistance(this.AssistedShotPower, this.ShotCurveType.code);
  }

  public void UpdateShotAssist(Vector3 point, GolfClub preferentialClub)
  {
    // Height is dropped so both the angle and the fitted power use horizontal distance only.
    // Neither step moves the landing point, so callers such as AutoSelectShotStatus refresh it
    // afterwards.
    Vector3 dir = point - this.BallPosition;
    dir.y = 0.0f;
    this.SetShotAngle(dir);
    this.SelectClub(dir, preferentialClub);
  }

  public void UpdateShotAssist()
  {
    // Re-aims at the current estimated landing point and lets the club be chosen automatically.
    this.UpdateShotAssist(this.EstimatedLandingPoint, null);
  }

  private void UpdateAssistedShotPower(float distance, GolfClub club)
  {
    // Whatever GetShotPower returns for the distance is clamped to 0..1 before it reaches the
    // setter.
    this.AssistedShotPower = Mathf.Clamp01(club.GetShotPower(distance));
  }

  private void UpdateAssistedShotPower(Vector3 dir, GolfClubEnum golfClub)
  {
    dir.y = 0.0f;
    this.UpdateAssistedShotPower(dir.magnitude, this.ClubSet.Get(golfClub));
  }

  private void SelectClub(Vector3 dir, GolfClub preferentialClub)
  {
    GolfClub club = preferentialClub;
    float dist = dir.magnitude;
    // On the green the putter is forced, even over a preferred club.
    if (this.GolfBall.IsOnGreen())
    {
      club = this.ClubSet.Get(GolfClubEnum.Putter);
    }
    else if (club == null)
    {
      // Because the list is longest-first, LastOrDefault picks the shortest non-putter club that
      // still carries past the target. Example: distances 250, 200, 150 and 100 with a target 170
      // away leave 250 and 200, so 200 is chosen; at 300 nothing qualifies and the longest club is
      // used instead.
      GolfClub reachingClub = this.currentClubList.LastOrDefault(c => c.Distance > dist && c.Club != GolfClubEnum.Putter);
      if (reachingClub == null)
      {
        reachingClub = this.MaxDistanceGolfClub;
      }
      club = reachingClub;
    }
    // Power is refitted even when the club is unchanged; the equality check below only avoids
    // firing onChangeGolfClub again.
    this.UpdateAssistedShotPower(dist, club);
    if (this.CurrentClub == club)
    {
      return;
    }
    this.CurrentClub = club;
  }

  private void SetShotAngle(Vector3 dir)
  {
    // Vector3.Angle is unsigned, 0 to 180. The cross product's y equals dir.x here, so aims toward
    // negative x get a negative angle; for example dir (-1, 0, 1) gives 45 and then -45.
    float angle = Vector3.Angle(Vector3.forward, dir);
    if (Vector3.Cross(Vector3.forward, dir).y < 0.0f)
    {
      angle = -angle;
    }
    this.SetShotAngle(angle);
  }

  private void SetShotAngle(float angle)
  {
    this.GolfBall.ShotAngle = angle;
    if (this.onChangeShotAngle != null)
    {
      this.onChangeShotAngle(this);
    }
  }

  public void SetupAppearance()
  {
    // A replay restores the aim and club of its first recorded shot; live play auto-aims at the
    // course's next path point.
    if (this.IsReplay)
    {
      ShotRecordInfo firstShotRecord = this.ReplayData.GetFirstShotRecord();
      this.SetShotAngle((float) firstShotRecord.ShotDirection);
      this.SetGolfClub((GolfClubEnum) firstShotRecord.ClubType);
    }
    else
    {
      this.UpdateShotAssist(this.NextShotPoint, null);
    }
    this.Avatar.SendMessage("SetMotionAppearance", this.CurrentClub);
  }

  public void UpdateEstimatedLandingPoint()
  {
    // The club's shot vector for the current power and curve is rotated by the ball's shot
    // rotation, added to the ball position, and then snapped to the ground.
    Vector3 shotDistance = this.CurrentClub.GetShotDistance(this.AssistedShotPower, this.ShotCurveType.code);
    Vector3 shotOffset = this.GolfBall.ShotRotation * shotDistance;
    this.EstimatedLandingPoint = GolfEngine.AdjustToGround(this.BallPosition + shotOffset);
    if (this.onUpdateEstimatedLandingPoint == null)
    {
      return;
    }
    this.onUpdateEstimatedLandingPoint(this);
  }

  public void AutoSelectShotStatus()
  {
    GolfClub club = null;
    // A bunker lie prefers the sand wedge and a collar lie near the cup prefers the putter; the
    // putter check runs second, so it would win if both held.
    if (this.GolfBall.IsOnBunker())
    {
      club = this.ClubSet.Get(GolfClubEnum.SandWedge);
    }
    if (this.GolfBall.IsOnCollar() && this.GolfBall.RemainDistance < preferentialPutterDistance)
    {
      club = this.ClubSet.Get(GolfClubEnum.Putter);
    }
    // The list is rebuilt first because the allowed clubs depend on the ball's new lie, and the
    // landing point is refreshed last because UpdateShotAssist does not do it.
    this.UpdateCurrentClubList();
    this.UpdateShotAssist(this.NextShotPoint, club);
    this.UpdateEstimatedLandingPoint();
  }

  public void OnPreparePlayerShot()
  {
    this.Avatar.SendMessage("OnPreparePlayerShot", this);
    // Stores the ball's current position as the shot origin, which Scorerer.SetShotRecord later
    // copies into the shot record.
    this.GolfBall.SetShotPosition(this.GolfBall.transform.position);
  }

  public void OnSwing()
  {
    this.Avatar.SendMessage("OnSwing", this);
  }

  public void OnImpact()
  {
    this.Avatar.SendMessage("OnImpact", this);
  }

  public bool HasEnoughMP(int cost)
  {
    // Replays always pass, so UseMP never throws during a replay.
    if (this.IsReplay)
    {
      return true;
    }
    return this.Mp >= cost;
  }

  public bool HasEnoughMP()
  {
    if (this.UseSkill == null)
    {
      return true;
    }
    return this.HasEnoughMP(this.UseSkill.GetCost());
  }

  public void ClampMP()
  {
    this.Mp = Mathf.Clamp(this.Mp, 0, this.MaxMp);
  }

  public void RestoreMP()
  {
    // The snapshot comes before the addition so the clamped gain can be measured later. Example:
    // Mp 80, RestoreMp 30 and MaxMp 100 give 110, clamped to 100, with BeforeMp 80, a recovery of
    // 20.
    this.BeforeMp = this.Mp;
    this.Mp += this.RestoreMp;
    this.ClampMP();
  }

  public void UseMP(int cost)
  {
    if (!this.HasEnoughMP(cost))
    {
      // Spending more than is held throws instead of going negative; HasEnoughMP and CanUseSkill
      // run the same test without throwing.
      throw new Exception("MP is not enough");
    }
    this.Mp -= cost;
  }

  public bool CanUseSkill(SkillInfo skill)
  {
    // Checks return false at the first rule broken: enough MP, no putter for non-putt skills,
    // bunker skills only in a bunker, wind skills not on the green, and putt skills only on the
    // green and only in nightmare or hard mode.
    if (!this.HasEnoughMP(skill.GetCost()))
    {
      return false;
    }
    if (skill.IsNonPuttSkill() && this.CurrentClub.IsPutter())
    {
      return false;
    }
    if (skill.IsBunkerSkill() && !this.GolfBall.IsOnBunker())
    {
      return false;
    }
    if (skill.IsWindSkill() && this.GolfBall.IsOnGreen())
    {
      return false;
    }
    if (skill.IsPuttSkill())
    {
      if (!this.GolfBall.IsOnGreen())
      {
        return false;
      }
      if (!Eagle.GameMode.IsNightmare && !GolfCourse.IsHardMode)
      {
        return false;
      }
    }
    return true;
  }

  public SkillInfo.SkillSet GetSkillSet(SkillKind kind)
  {
    if (this.UseSkill == null)
    {
      return null;
    }
    return this.UseSkill.GetSkillSet(kind);
  }

  public void UseSkillMp()
  {
    if (this.UseSkill == null)
    {
      return;
    }
    this.UseMP(this.UseSkill.GetCost());
  }

  public void ClearSkill()
  {
    this.UseSkill = null;
    this.SkillCountRemain = 0;
  }

  public void SetSkill(SkillInfo skill)
  {
    // Clearing first resets the counter, so a null or empty skill leaves the player with no skill
    // and a count of zero.
    this.ClearSkill();
    if (skill == null || skill.IsEmpty)
    {
      return;
    }
    this.UseSkill = skill;
    // UseSkill is assigned before the parameters are applied because the club-set rebuild reads
    // the power bonus through it.
    this.SetSkillParameters(this.UseSkill.SkillA);
    this.SetSkillParameters(this.UseSkill.SkillB);
  }

  private void SetSkillParameters(SkillInfo.SkillSet skillSet)
  {
    // Power skills rebuild the club set so clubs reflect the boosted Power; counted skills set
    // SkillCountRemain from parameter1 truncated to int, and if both sets are counted kinds the
    // second one's count wins; other kinds need no setup here.
    switch (skillSet.Kind)
    {
      case SkillKind.PowerParamUp:
      case SkillKind.PowerUpShot:
        this.SetupClubSet();
        break;
      case SkillKind.WindDirectionReset:
      case SkillKind.PuttingLine:
      case SkillKind.MizukiriShot:
        this.SkillCountRemain = (int) skillSet.parameter1;
        break;
      case SkillKind.PlayPointUp:
        PlayPoint.SetPointGainRatio(skillSet);
        break;
    }
  }

  private int GetSkillParamUp(SkillKind kind)
  {
    SkillInfo.SkillSet skillSet = this.GetSkillSet(kind);
    if (skillSet == null)
    {
      return 0;
    }
    // The cast truncates toward zero, so a parameter1 of 2.9 adds 2.
    return (int) skillSet.parameter1;
  }

  private int GetPowerUpShotSkillParamUp()
  {
    SkillInfo.SkillSet skillSet = this.GetSkillSet(SkillKind.PowerUpShot);
    if (skillSet == null)
    {
      return 0;
    }
    // The bonus is worked out in levels from the unboosted equipment Power: convert it to a level,
    // add parameter1 levels, cap at the maximum, convert back and return the difference. Example:
    // base level 5, parameter1 3 and max level 7 give level 7, so the bonus is the level-7 Power
    // minus the base Power.
    int power = this.EquipmentInfo.calculator.Power;
    int level = this.playerParameter.GetLevel(MAIN_PARAMETER.POWER, power);
    int maxLevel = this.playerParameter.GetMaxLevel(MAIN_PARAMETER.POWER);
    int parameter1 = (int) skillSet.parameter1;
    int newLevel = Mathf.Min(level + parameter1, maxLevel);
    int newPower = this.playerParameter.GetParamByLevel(MAIN_PARAMETER.POWER, newLevel);
    return newPower - power;
  }

  private int GetPowerParamUp()
  {
    // The two power bonuses add up; the level-based one starts from the equipment value, so it
    // ignores the flat PowerParamUp bonus.
    return this.GetSkillParamUp(SkillKind.PowerParamUp) + this.GetPowerUpShotSkillParamUp();
  }

  private int GetControlParamUp()
  {
    return this.GetSkillParamUp(SkillKind.ControlParamUp);
  }

  private int GetSpinParamUp()
  {
    return this.GetSkillParamUp(SkillKind.SpinParamUp);
  }

  private int GetStabilityParamUp()
  {
    return this.GetSkillParamUp(SkillKind.StabilityParamUp);
  }

  public int NecessaryStabilityToAddShotPowerTorque(float powerTorqueDifference)
  {
    return this.playerParameter.GetNecessaryStabilityToAddShotPowerTorque(powerTorqueDifference);
  }

  public bool IsSkillAuraColorTypeNone()
  {
    if (this.UseSkill == null)
    {
      return true;
    }
    return this.UseSkill.Data.resultType == SkillResultType.NONE;
  }

  public int GetScore()
  {
    // Replays report from their recorded data, while live play asks the global scorer for the
    // current hole.
    if (this.IsReplay)
    {
      return this.ReplayData.GetScore();
    }
    return GolfEngine.Scorerer.GetHoleScore();
  }

  public bool IsOverLimitScore()
  {
    if (this.IsReplay)
    {
      return this.ReplayData.IsOverLimitScore();
    }
    return GolfEngine.Scorerer.IsOverLimitScore();
  }

  public int GetStrokeCount()
  {
    if (this.IsReplay)
    {
      return this.ReplayData.GetStrokeCount();
    }
    return GolfEngine.Scorerer.GetHoleRecord().StrokeCount;
  }

  public void PlayResultPlayerAnimation()
  {
    // Shows the avatar without club or height grid and starts the result motion chosen from the
    // score.
    this.SetAvatarVisible(true);
    this.SetGolfClubVisible(false);
    this.SetHeightGridVisible(false);
    this.Avatar.SendMessage("SetMotionResult", this.GetScore());
  }

  public void CheckPlayerParamConsistency()
  {
    // Runs only when the flag exists and its Extra holds caps as five comma-separated integers in
    // the order Power, Control, Spin, Stability, SkillPower; a non-numeric entry makes int.Parse
    // throw, and any other count of entries skips the check.
    FeatureFlagInfo flagInfo = EnabledFeatures.Instance.GetFlagInfo("PlayerParamConsistencyCheck");
    if (flagInfo == null || string.IsNullOrEmpty(flagInfo.Extra))
    {
      return;
    }
    IEnumerable<int> ints = flagInfo.Extra.Split(new char[1]
    {
      ','
    }).Select(n => int.Parse(n));
    int[] caps = ints as int[] ?? ints.ToArray<int>();
    if (caps.Length != 5)
    {
      return;
    }
    // Only a stat above its cap triggers the warning; a value equal to its cap passes.
    if (this.Power <= caps[0] && this.Control <= caps[1] && (this.Spin <= caps[2] && this.Stability <= caps[3]) && this.SkillPower <= caps[4])
    {
      return;
    }
    string message = string.Format("PlayerParamConsistencyCheck CharacterId:{0}, Power:{1}, Control:{2}, Spin:{3}, Stability:{4}, SkillPower{5}", this.CharacterInfo.Id, this.Power, this.Control, this.Spin, this.Stability, this.SkillPower);
    Debug.LogWarning(message);
  }
}
