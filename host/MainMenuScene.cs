// The "MainMenu" scene (build index 1) and the garage's podium-car prefabs.
namespace GameHost
{
	static class MainMenuScene
	{
		public static void Register()
		{
		}
	}
}
