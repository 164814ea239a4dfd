// Stand-in for the maker's libraries that the game imports but calls nothing from: their namespaces only.
namespace Solleren.UI.NGUIHelper
{
	static class Library { }
}

namespace Solleren.UnityNetworking
{
	static class Library { }
}

namespace Solleren.EditorExtensions
{
	static class Library { }
}

namespace Solleren.Eagle.ISystem
{
	static class Library { }
}

namespace Eagle.Result
{
	static class Library { }
}

namespace Eagle.Sam
{
	static class Library { }
}
