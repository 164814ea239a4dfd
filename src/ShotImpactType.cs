/// <summary>
/// How well the ball was hit: inside the nice-shot range, inside twice that, or outside.
/// </summary>
public enum ShotImpactType
{
	NiceShot,
	Good,
	Miss,
}
