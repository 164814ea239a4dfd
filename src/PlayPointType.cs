/// <summary>
/// When play points are given: when the shot is readied, when it is hit, when the ball rests.
/// </summary>
public enum PlayPointType
{
	Ready,
	Shot,
	Result,
}
