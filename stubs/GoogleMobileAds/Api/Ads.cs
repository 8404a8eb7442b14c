// Stand-in for the Google Mobile Ads plug-in (no ad network here): a load succeeds while the
// phone's network is on, and each loaded ad shows once, printed instead of drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}

		internal static bool Load(string what) {
			bool online = Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("ad: " + what + (online ? " loaded" : " failed to load"));
			return online;
		}
	}

	public class Reward : EventArgs { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	/// <summary>A native view: it stays on screen across scenes until destroyed.</summary>
	public class BannerView {
		/// <summary>The banners on screen, for the host to print.</summary>
		public static readonly List<BannerView> onScreen = new List<BannerView>();
		public readonly AdPosition position;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }
		public void LoadAd(AdRequest request) { loaded = AdRequest.Load("banner"); }

		public void Show() {
			if (loaded) {
				Debug.Log("ad: banner shown at " + position);
				onScreen.Add(this);
			}
			loaded = false;
		}

		public void Destroy() { onScreen.Remove(this); }
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = AdRequest.Load("interstitial"); }
		public bool IsLoaded() => loaded;

		public void Show() {
			if (loaded) Debug.Log("ad: interstitial shown");
			loaded = false;
		}
	}

	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		/// <summary>Whether the next viewer watches to the end; set by the host.</summary>
		public static bool watchToEnd = true;
		bool loaded;

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request, string adUnitId) {
			loaded = AdRequest.Load("rewarded video");
			if (!loaded) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
		}

		public bool IsLoaded() => loaded;

		public void Show() {
			if (!loaded) return;
			loaded = false;
			Debug.Log("ad: rewarded video " + (watchToEnd ? "watched to the end" : "closed early"));
			if (watchToEnd) OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
