// Stand-in for the Heyzap ad SDK, which can't be had here: no network; showing an ad prints
// one line.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int flags)
        {
            Console.WriteLine("ads started");
        }
    }

    public static class HZInterstitialAd
    {
        public static void Show()
        {
            Console.WriteLine("ad HZInterstitialAd");
        }
    }

    // An ad kind that is fetched first: Fetch readies one ad and Show uses it up.
    public abstract class FetchedAd<TKind>
    {
        static bool ready;

        public static void Fetch()
        {
            ready = true;
        }

        public static bool IsAvailable() => ready;

        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("ad " + typeof(TKind).Name);
        }
    }

    public class HZVideoAd : FetchedAd<HZVideoAd>
    {
    }

    public class HZIncentivizedAd : FetchedAd<HZIncentivizedAd>
    {
    }
}
