// Stand-in for the Scoreloop social SDK: only its namespaces, which the game names in using directives and never calls.

// A namespace with no types in it does not reach another assembly's metadata, so a using
// directive in the game would not find it; each namespace holds one internal marker class.
namespace Scoreloop.CoreSocial.SC_Core
{
	internal sealed class NamespaceMarker
	{
	}
}

namespace Scoreloop.CoreSocial.SC_Unity3d.Framework.Controllers
{
	internal sealed class NamespaceMarker
	{
	}
}
