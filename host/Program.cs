// The start: registers the scenes and prefabs, loads the main menu and reads commands.
namespace GameHost
{
	static class Program
	{
		static int Main(string[] args)
		{
			return 0;
		}
	}
}
