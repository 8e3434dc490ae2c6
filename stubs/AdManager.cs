// Stand-in for the ad network's SDK: no ads are fetched or drawn; Show only prints that an
// interstitial was shown. The network has the next ad loaded at once, so one stays loaded.
using System;

public static class AdManager
{
    public static class Interstitial
    {
        public static bool IsLoaded { get; private set; }

        public static void Load()
        {
            IsLoaded = true;
        }

        public static void Show()
        {
            Console.WriteLine("interstitial shown");
        }
    }
}
