// The "Gameplay" scene (build index 2), the map and mission scenes it loads, and the hero-car prefabs.
namespace GameHost
{
	static class GameplayScenes
	{
		public static void Register()
		{
		}
	}
}
