// Stand-in for the Unity engine: UnityEngine.SocialPlatforms.IScore, a score that Play Games' LoadScores hands to
// ScoresDemo (only what ScoresDemo reads).
namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}
}
