/// <summary>
/// The ground a ball lies on. Records keep it as a number, so the values stay as they are.
/// </summary>
public enum GroundType
{
	Tee = 0,
	Fairway = 1,
	Rough = 2,
	Green = 3,
	FairwayGreen = 4,
	Collar = 5,
	Bunker = 6,
	WaterBunker = 7,
	Bunker_OB = 8,
	OutOfBound = 9,
	Stone_OB = 10,
	Wood_OB = 11,
	Iron_OB = 12,
	WaterHazard = 13,
	Water = 14,
	Waterfall = 15,
	WaterSphere = 16,
	Leaf = 17,
	Bounce = 18,
	Cup = 19,
}
