// A plain stand-in for the ad network: it shows no ad, it only says where one would show.
using System;

public class AdMediator
{
    public static void showInterstitial()
    {
        Console.WriteLine("Interstitial ad (stand-in, no ad shown)");
    }
}
