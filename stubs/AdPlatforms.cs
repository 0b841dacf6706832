// Stand-in for the ad platforms' plugins (Momoyu, Ersansan, MengGongChang), plain: every call is
// recorded in its class's Calls by method name and arguments, e.g. "ShowBanner(1)".
// Ersansan.CheckShowInterSanfenZhong, called every frame, does nothing.
using System.Collections.Generic;

public static class Momoyu
{
    public static readonly List<string> Calls = new List<string>();

    public static void ShowBanner(int offset)
    {
        Calls.Add("ShowBanner(" + offset + ")");
    }

    public static void UpdateLastClosedBannerTime()
    {
        Calls.Add("UpdateLastClosedBannerTime()");
    }

    public static void ShowInterstitial()
    {
        Calls.Add("ShowInterstitial()");
    }

    public static void ShowNewInterstitial()
    {
        Calls.Add("ShowNewInterstitial()");
    }

    public static void PlayFullVideo()
    {
        Calls.Add("PlayFullVideo()");
    }

    internal static void Reset()
    {
        Calls.Clear();
    }
}

public static class Ersansan
{
    public static readonly List<string> Calls = new List<string>();
    public static bool requireThreeMinutes;

    public static void ShowInterstitial()
    {
        Calls.Add("ShowInterstitial()");
    }

    public static void PlayFullVideoTime()
    {
        Calls.Add("PlayFullVideoTime()");
    }

    public static void CheckShowInterSanfenZhong()
    {
    }

    internal static void Reset()
    {
        Calls.Clear();
        requireThreeMinutes = false;
    }
}

public static class MengGongChang
{
    public static readonly List<string> Calls = new List<string>();

    public static void ShowInterstitial()
    {
        Calls.Add("ShowInterstitial()");
    }

    public static void PlayFullVideo()
    {
        Calls.Add("PlayFullVideo()");
    }

    public static void PlayFullVideoTime()
    {
        Calls.Add("PlayFullVideoTime()");
    }

    internal static void Reset()
    {
        Calls.Clear();
    }
}
