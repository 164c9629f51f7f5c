// Stand-in for the ad plug-in's banner (Ads): it keeps and prints whether the banner shows.
using System;

public static class Ads
{
    public static bool shown;

    public static void showBanner()
    {
        shown = true;
        Console.WriteLine("banner: shown");
    }

    public static void hideBanner()
    {
        shown = false;
        Console.WriteLine("banner: hidden");
    }
}
