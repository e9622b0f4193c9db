// A plain stand-in for the ad plugin that Menu calls: it shows no ads, but keeps and prints what it
// was asked to show.
using System;

public class AdsManager
{
	static AdsManager shared;
	public bool bannerShown;
	public int interstitialsShown;

	public static AdsManager SharedObject()
	{
		if (shared == null)
			shared = new AdsManager();
		return shared;
	}

	public void ShowAdmobInterstitial()
	{
		interstitialsShown++;
		Console.WriteLine("ad: interstitial shown");
	}

	public void ShowBanner()
	{
		bannerShown = true;
		Console.WriteLine("ad: banner shown");
	}

	public void HideBanner()
	{
		bannerShown = false;
		Console.WriteLine("ad: banner hidden");
	}
}
