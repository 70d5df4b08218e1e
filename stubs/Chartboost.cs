// A stand-in for the Chartboost ad SDK: it shows no ad, it only prints the ad and location that a
// show would bring up, or that nothing was cached for it.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static readonly HashSet<string> cached = new HashSet<string>();

        public static void cacheInterstitial(CBLocation location) => cached.Add("interstitial at " + location);
        public static void showInterstitial(CBLocation location) => Show("interstitial at " + location);
        public static void cacheMoreApps(CBLocation location) => cached.Add("more apps at " + location);
        public static void showMoreApps(CBLocation location) => Show("more apps at " + location);

        static void Show(string ad) => Console.WriteLine(cached.Contains(ad) ? "Chartboost: showing " + ad : "Chartboost: " + ad + " was not cached");
    }
}
