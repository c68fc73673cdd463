using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

/// <summary>
/// Play Games side of the main menu, kept across scenes: the achievement flags and ids, the sign-in
/// that ends the first loading screen, the Google+ button and the native leaderboards (1 chase, 2
/// pursuit).
/// </summary>
public class ScoresDemo : MonoBehaviour
{
	public static ScoresDemo singleton;

	// One flag per achievement index that Game.checkAndUnlockAcheivements checks (0 to 14).
	public static bool[] achievementsCompleted = new bool[15];
	public static bool[] achievementsCompletedGooglePlay = new bool[15];
	// The Play Games achievement for each index, picked by the condition checked there.
	public static string[] googleAchievementIds = {
		GPGSIds.achievement_car_collector,			// 10 cars bought
		GPGSIds.achievement_rich_man,				// 100000 cash
		GPGSIds.achievement_crashinator,			// 50 crashes
		GPGSIds.achievement_drifter,				// 10 checkpoints in one run
		GPGSIds.achievement_feeling_stronger,		// 50 pursued cars wrecked
		GPGSIds.achievement_drift_king,				// 50 drifts
		GPGSIds.achievement_no_boundations,			// 200 s in an endless run
		GPGSIds.achievement_clumsy_driver,			// 10 crashes
		GPGSIds.achievement_going_places,			// second map unlocked
		GPGSIds.achievement_on_the_top,				// global rank 1
		GPGSIds.achievement_make_them_dirty,		// 100 dustbins
		GPGSIds.achievement_crazy_driver,			// 200 cones
		GPGSIds.achievement_never_gonna_give_it_up,	// 2 missions failed
		GPGSIds.achievement_love_it_,				// 50 endless runs
		GPGSIds.achievement_easy_money				// 10 videos watched
	};
	public static bool loginFunctionCalled;
	public static Vector3 positionGPlus;

	// A child of this object, so it stays with it across scenes.
	public GameObject googlePlusButton;

	void Awake()
	{
		if (singleton == null)
		{
			singleton = this;
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		if (singleton != this)
			return;

		// A player who turned sign-in down (GoogleSignin 0) is not asked again, as in MenuScreenScript.
		if (PlayGamesPlatform.Instance.IsAuthenticated() || PlayerPrefs.GetInt("GoogleSignin", 1) == 0)
			OnSignIn(true);
		else
			PlayGamesPlatform.Instance.Authenticate(OnSignIn, false);
	}

	// The menu waits behind its loading screen for this, whether sign-in worked or not.
	void OnSignIn(bool success)
	{
		loginFunctionCalled = true;
		if (ScreenHandlerMainMenu.instance != null)
			ScreenHandlerMainMenu.instance.loadingScreen.SetActive(false);
		if (AudioManager.instance != null)
			AudioManager.instance.PlayMainMenuSTK();
	}

	public void GooglePlusVisibility(bool visible)
	{
		googlePlusButton.SetActive(visible);
	}

	public void GooglePlusUpdate(bool show)
	{
		googlePlusButton.transform.position = positionGPlus;
		googlePlusButton.SetActive(show);
	}

	public void requestScoreButton_Clicked(int leaderboardNumber, LeaderboardScreen screen)
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated())
			return;

		PlayGamesPlatform.Instance.LoadScores(BoardId(leaderboardNumber), (IScore[] scores) => {
			if (screen == null)
				return;
			for (int i = 0; i < screen.socialEntries.Length; i++)
			{
				if (i < scores.Length)
					screen.socialEntries[i].UpdateValue(scores[i].rank, scores[i].userID, scores[i].value);
				else
					screen.socialEntries[i].UpdateString(string.Empty, string.Empty, string.Empty);
			}
		});
	}

	public void ReportScoreButton_Clicked(int leaderboardNumber, int score, LeaderboardScreen screen)
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated())
			return;

		PlayGamesPlatform.Instance.ReportScore(score, BoardId(leaderboardNumber), (bool success) => {
			requestScoreButton_Clicked(leaderboardNumber, screen);
		});
	}

	public void ShowLeaderboardsButton_Clicked()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	static string BoardId(int leaderboardNumber)
	{
		return leaderboardNumber == 2 ? GPGSIds.leaderboard_pursuit : GPGSIds.leaderboard_chase;
	}
}
