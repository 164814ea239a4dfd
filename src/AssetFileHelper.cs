/// <summary>
/// The paths of asset bundles that go with others.
/// </summary>
public static class AssetFileHelper
{
	/// <summary>The bundle of a course's textures: "GolfCourses/Hole01" has "GolfCoursesTextures/Hole01".</summary>
	public static string GetCourseTexturePath(string coursePath)
	{
		int slash = coursePath.LastIndexOf('/');
		return coursePath.Substring(0, slash) + "Textures" + coursePath.Substring(slash);
	}
}
