// Stand-ins for the two ad services (AdMob through AdManager, and HeyZap): each says on one line which
// interstitial would show, and nothing else.
using System;

public class AdManager
{
	public static readonly AdManager Instance = new AdManager();
	public void ShowAdMobInterstitial() => Console.WriteLine("Ad: AdMob interstitial");
}

public class HeyZapAdscCall
{
	public static readonly HeyZapAdscCall Instance = new HeyZapAdscCall();
	public void ShowHeyzapInterstitialAd() => Console.WriteLine("Ad: HeyZap interstitial");
}
