namespace Eagle.UI
{
	/// <summary>
	/// The shot gauge's result: the power chosen (0 to 1) and where the impact pointer stopped
	/// (0 is the centre of the impact zone).
	/// </summary>
	public class ShotStatus
	{
		public float Power { get; set; }
		public float Position { get; set; }
	}
}
