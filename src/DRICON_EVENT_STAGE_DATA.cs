/// <summary>
/// A row of the distance challenge's stage master: the hole a stage is driven on and the range of
/// its wind.
/// </summary>
[System.Serializable]
public class DRICON_EVENT_STAGE_DATA
{
	public int dricon_event_code;
	public int stage_number;
	public int master_hole_code;
	public float min_wind_velocity;
	public float max_wind_velocity;

	public float GetRandomWindAngle()
	{
		return UnityEngine.Random.Range(0f, 360f);
	}

	public float GetRandomWindVelocity()
	{
		return UnityEngine.Random.Range(min_wind_velocity, max_wind_velocity);
	}
}
