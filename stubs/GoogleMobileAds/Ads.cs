// Plain stand-in for the Google Mobile Ads SDK (ad service): every load succeeds at once with a blank ad,
// raising OnAdLoaded, and Show/Hide only print.
using System;
using UnityEngine;

#pragma warning disable CS0067 // events of a real ad that a blank one never raises

namespace GoogleMobileAds.Api
{
  public enum Gender { Unknown, Male, Female }
  public enum AdPosition { Top }

  public class AdSize
  {
    public static readonly AdSize SmartBanner = new AdSize();
  }

  public class AdRequest
  {
    public class Builder
    {
      public Builder AddKeyword(string keyword) { return this; }
      public Builder SetGender(Gender gender) { return this; }
      public Builder SetBirthday(DateTime birthday) { return this; }
      public Builder TagForChildDirectedTreatment(bool tag) { return this; }
      public Builder AddExtra(string key, string value) { return this; }
      public AdRequest Build() { return new AdRequest(); }
    }
  }

  public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

  public class Reward : EventArgs
  {
    public string Type { get; set; }
    public double Amount { get; set; }
  }

  public abstract class Ad
  {
    bool loaded;
    public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public void LoadAd(AdRequest request)
    {
      loaded = true;
      OnAdLoaded?.Invoke(this, EventArgs.Empty);
    }

    public bool IsLoaded() { return loaded; }
    public void Show() { Debug.Log(GetType().Name + " shown"); }
    public void Hide() { Debug.Log(GetType().Name + " hidden"); }
    public void Destroy() { loaded = false; }
  }

  public class BannerView : Ad
  {
    public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
  }

  public class InterstitialAd : Ad
  {
    public InterstitialAd(string adUnitId) { }
  }

  public class RewardBasedVideoAd : Ad
  {
    public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
    public event EventHandler<EventArgs> OnAdStarted;
    public event EventHandler<Reward> OnAdRewarded;
    public void LoadAd(AdRequest request, string adUnitId) { LoadAd(request); }
  }
}
