/*
 * Interfaces that platform-specific ad code implements: an ad loader that reports custom template
 * ads, a template ad that exposes its assets, interstitial and native express ad controllers, and
 * SDK startup from an app ID. The controllers follow one sequence: create for an ad unit, LoadAd,
 * wait for OnAdLoaded or OnAdFailedToLoad, show, then destroy. Their lifecycle events are plain
 * EventHandlers.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
		void LoadAd(AdRequest request);
	}

	public interface ICustomNativeTemplateClient
	{
		string GetTemplateId();
		/// <summary>
		/// Assets are looked up by key; GetAvailableAssetNames lists the keys this ad holds.
		/// </summary>
		byte[] GetImageByteArray(string key);
		List<string> GetAvailableAssetNames();
		string GetText(string key);
		void PerformClick(string assetName);
		void RecordImpression();
	}

	public interface IInterstitialClient
	{
		event EventHandler<EventArgs> OnAdLoaded;
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event EventHandler<EventArgs> OnAdOpening;
		event EventHandler<EventArgs> OnAdClosed;
		event EventHandler<EventArgs> OnAdLeavingApplication;
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(AdRequest request);
		bool IsLoaded();
		void ShowInterstitial();
		void DestroyInterstitial();
	}

	public interface IMobileAdsClient
	{
		void Initialize(string appId);
	}

	public interface INativeExpressAdClient
	{
		event EventHandler<EventArgs> OnAdLoaded;
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event EventHandler<EventArgs> OnAdOpening;
		event EventHandler<EventArgs> OnAdClosed;
		event EventHandler<EventArgs> OnAdLeavingApplication;
		/// <summary>
		/// Two ways to create the view: anchored by an AdPosition, or placed at explicit x and y
		/// coordinates.
		/// </summary>
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);
		void LoadAd(AdRequest request);
		void ShowNativeExpressAdView();
		void HideNativeExpressAdView();
		void DestroyNativeExpressAdView();
	}
}
