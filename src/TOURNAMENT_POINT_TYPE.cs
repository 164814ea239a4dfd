/// <summary>
/// The kind of an event's points; its values are the codes listed on EventScoreInfo.PointType,
/// read from the master data.
/// </summary>
public enum TOURNAMENT_POINT_TYPE
{
}
