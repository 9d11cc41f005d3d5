// Stand-in for the Unity engine's SceneManagement: the host builds the one scene (see Host); the
// game names the namespace and calls none of its members.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
