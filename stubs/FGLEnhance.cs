// Stand-in for the FGL Enhance SDK: prints what it would show.
using System;

public static class FGLEnhance
{
	public static void ShowInterstitialAd() { Console.WriteLine("FGLEnhance: would show an interstitial ad"); }
}
