// Stand-in for the mobile ads SDK: the ad position and the ad behaviour that the scripts call. It
// shows no ads; it prints each request and show as "ad: …".
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void RequestInterstitial() => Console.WriteLine("ad: interstitial requested");
	public void RequestBanner(GoogleMobileAds.Api.AdPosition position) => Console.WriteLine("ad: banner requested at " + position);
	public void ShowInterstitial() => Console.WriteLine("ad: interstitial shown");
}
