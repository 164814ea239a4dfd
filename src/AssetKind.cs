/// <summary>
/// The kinds of asset bundles; each kind but None has its own version file.
/// </summary>
public enum AssetKind
{
	None,
	AvatarParts,
	GolfCourses,
	UIs,
	Images,
	Sounds,
	MasterData,
	ReplayData,
}
