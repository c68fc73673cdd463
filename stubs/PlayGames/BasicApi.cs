// Stand-in for Google Play Games' BasicApi, Multiplayer, Nearby, Events and Native.PInvoke types: only the client
// configuration is built (MenuScreenScript); the others are only named in signatures of the project's own
// GooglePlayGames files.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public enum CommonStatusCodes { }
	public enum ResponseStatus { }
	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}
