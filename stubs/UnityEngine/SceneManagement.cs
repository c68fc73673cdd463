// Stand-in for the Unity engine's UnityEngine.SceneManagement namespace: the scripts only name it in `using` lines,
// and a namespace from another assembly needs one public type to be named. Scenes load through Application.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
