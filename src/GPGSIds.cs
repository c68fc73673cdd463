/*
 * Gathers the Play Games Services achievement and leaderboard IDs as string constants, so report
 * and display calls can name them instead of repeating literals. Because they are const, each
 * value is compiled into every call site, and code in another assembly that uses one must be
 * rebuilt before it sees a changed value.
 */
using UnityEngine;
using CandyCoded.HapticFeedback;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using Com.Google.Android.Gms.Games.Stats;
using Com.Google.Android.Gms.Common.Api;

public static class GPGSIds
{
	// GPGS achivements
	public const string achievement_going_places = "YOUR_GPGS_ACHIEVEMENT_GOING_PLACES_ID";
	public const string achievement_on_the_top = "YOUR_GPGS_ACHIEVEMENT_ON_THE_TOP_ID";
	public const string achievement_make_them_dirty = "YOUR_GPGS_ACHIEVEMENT_MAKE_THEM_DIRTY_ID";
	public const string achievement_no_boundations = "YOUR_GPGS_ACHIEVEMENT_NO_BOUNDATIONS_ID";
	/// <summary>
	/// leaderboard_chase and leaderboard_pursuit are leaderboard IDs mixed in among the
	/// achievements; the name prefix, not the position in the list, shows which kind each one is.
	/// </summary>
	public const string leaderboard_chase = "YOUR_GPGS_LEADERBOARD_CHASE_ID";
	public const string achievement_clumsy_driver = "YOUR_GPGS_ACHIEVEMENT_CLUMSY_DRIVER_ID";
	public const string leaderboard_pursuit = "YOUR_GPGS_LEADERBOARD_PURSUIT_ID";
	public const string achievement_crashinator = "YOUR_GPGS_ACHIEVEMENT_CRASHINATOR_ID";
	public const string achievement_easy_money = "YOUR_GPGS_ACHIEVEMENT_EASY_MONEY_ID";
	public const string achievement_drift_king = "YOUR_GPGS_ACHIEVEMENT_DRIFT_KING_ID";
	public const string achievement_drifter = "YOUR_GPGS_ACHIEVEMENT_DRIFTER_ID";
	public const string achievement_rich_man = "YOUR_GPGS_ACHIEVEMENT_RICH_MAN_ID";
	public const string achievement_car_collector = "YOUR_GPGS_ACHIEVEMENT_CAR_COLLECTOR_ID";
	public const string achievement_crazy_driver = "YOUR_GPGS_ACHIEVEMENT_CRAZY_DRIVER_ID";
	public const string achievement_feeling_stronger = "YOUR_GPGS_ACHIEVEMENT_FEELING_STRONGER_ID";
	public const string achievement_never_gonna_give_it_up = "YOUR_GPGS_ACHIEVEMENT_NEVER_GONNA_GIVE_IT_UP_ID";
	public const string achievement_love_it_ = "YOUR_GPGS_ACHIEVEMENT_LOVE_IT_ID";
}
