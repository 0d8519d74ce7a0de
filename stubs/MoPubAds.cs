// Stand-in for the MoPub ad service: logs what it would load and show.
using UnityEngine;

public static class MoPubAds
{
	public static string _interstitialOnGpEndId = "interstitial on gameplay end";
	public static string _interstitialOnExit = "interstitial on exit";

	public static void loadAd (string adUnitId)
	{
		Debug.Log ("Ad: load " + adUnitId);
	}

	public static void showAd (string adUnitId)
	{
		Debug.Log ("Ad: show " + adUnitId);
	}

	public static void showBanner ()
	{
		Debug.Log ("Ad: show banner");
	}

	public static void hideBanner ()
	{
		Debug.Log ("Ad: hide banner");
	}
}
