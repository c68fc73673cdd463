/*
 * Internal seam for platform work: building configuration, token clients, fetching player stats,
 * and placing popups.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
		TokenClient CreateTokenClient(bool reset);
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
	}

	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
