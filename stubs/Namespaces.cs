// Stand-in for plug-ins whose namespaces are only named in using lines: Unity SceneManagement and Advertisements, the Facebook SDK, the anti-cheat types.
namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Advertisements
{
}

namespace Facebook.Unity
{
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
}
