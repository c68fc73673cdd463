global using UnityEngine.SocialPlatforms;
global using GooglePlayGames.BasicApi;
namespace UnityEngine.SceneManagement { public class SceneManager { } }
namespace Stores { public class StoreKind { } }
namespace CandyCoded.HapticFeedback { public static class HapticFeedback { } }
