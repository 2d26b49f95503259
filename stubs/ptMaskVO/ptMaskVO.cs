// Stand-in for the ptMaskVO library: only its namespace, which the game names in a using directive and never calls.

// A namespace with no types in it does not reach another assembly's metadata, so a using
// directive in the game would not find it; it holds one internal marker class.
namespace ptMaskVO
{
	internal sealed class NamespaceMarker
	{
	}
}
