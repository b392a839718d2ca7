// Stand-in for the Chartboost SDK: prints what it would show.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) { Console.WriteLine("Chartboost: would show an interstitial at " + location); }
		public static void showMoreApps(CBLocation location) { Console.WriteLine("Chartboost: would show more apps at " + location); }
	}
}
