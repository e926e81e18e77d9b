// Stand-in for the ad service behind globalScript.showFullScreenAd, plain: it prints that an ad showed.
using System;

public static class FullScreenAd
{
    public static void Show()
    {
        Console.WriteLine("Full-screen ad shown");
    }
}
