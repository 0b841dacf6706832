/*
 * Tests for the ad and platform SDK component, run on the EngineStandIn Host. Host.JavaAnswers
 * plays the Java side, Host.JavaCalls records what reached it, and AdStatusServer answers the
 * requests made at start-up. The constructor clears the SDK's static fields first. StartSdk
 * switches to Android only when an SDK type is given, so the same calls are checked on Android and
 * off it, where ads are drawn or simulated in Unity.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using UnityEngine;
using XDF;
using Xunit;

public class CytarenSdkTests : EngineTest
{
    public CytarenSdkTests()
    {
        // CytarenSdk keeps statics across scenes: put them back as a fresh start would have them.
        CytarenSdk.UnityJc = null;
        CytarenSdk.UnityJo = null;
        CytarenSdk.isShowGameAd = true;
        CytarenSdk.videoComplete = null;
        CytarenSdk.last_update_load_ad = CytarenSdk.last_video_load_time = CytarenSdk.last_full_screen_time = 0;
        // Each ad kind is passed to SimAdsStatus with false so no status set by an earlier test
        // remains.
        foreach (var ad in new[] { "BannerTop", "BannerBottom", "BigNativeTop", "BigNativeBottom", "Interstitial", "NewInterstitial", "RewardVideo", "FullVideo" })
            CytarenSdk.SimAdsStatus(ad, false);
        // These two timers are private statics, so they are reached by reflection and set to null.
        foreach (var timer in new[] { "last_common_cheat_rewardvideo_time", "last_common_cheat_intervalAd_time" })
            typeof(CytarenSdk).GetField(timer, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // Starts the SDK against the server stand-in; with an SDK type, on Android with the Java side answering.
    static CytarenSdk StartSdk(string androidSdkType, params object[] fields)
    {
        if (androidSdkType != null)
        {
            Host.SetPlatform(RuntimePlatform.Android);
            // Service id 42 ends up in the server paths, and the getAnalysis key together with the
            // package name is what Umeng is started with, as the start-up test checks.
            Host.JavaAnswers["getSdkType"] = androidSdkType;
            Host.JavaAnswers["getServiceId"] = "42";
            Host.JavaAnswers["getPredefinedPackageName"] = Host.JavaAnswers["getPackageName"] = "com.example.game";
            Host.JavaAnswers["getAnalysis"] = "umengKey";
        }
        // serviceUrl is appended last so every instance talks to AdStatusServer. Host.Frame then
        // lets start-up run before the test acts.
        var sdk = Host.Create<CytarenSdk>(null, fields.Concat(new object[] { "serviceUrl", AdStatusServer.Url }).ToArray());
        Host.Frame();
        return sdk;
    }

    [Fact]
    public void StartUp_OnAndroid_ReadsJavaSideAndServer_RefusesLegality()
    {
        AdStatusServer.InfoText = "1.0,true";
        var sdk = StartSdk("PANGOLIN");
        // A second instance is expected to be destroyed on the next frame, so Assert.False sees a
        // destroyed object while Instance stays the first.
        var second = Host.Create<CytarenSdk>();
        Host.Frame();
        Assert.Same(sdk, CytarenSdk.Instance);
        Assert.False(second);
        Assert.False(CytarenSdk.IsNoAds);
        Assert.Equal(AdSdkType.PANGOLIN, sdk.CurrentSdkType);
        // With the info reply "1.0,true", start-up is expected to ask the application to quit.
        Assert.True(Host.QuitRequested);
        // Both paths carry the service id 42 given by the Java side.
        Assert.Equal(new[] { "/game/getAdEnable/42/1.0", "/game/getInfo/42" }, AdStatusServer.Requests);
        Assert.True(sdk.IsCheat); // a service test of this version turns to status 4
        Assert.NotNull(sdk.GetComponent<XDialog>());
        Assert.Equal(new[] { "StartWithAppKeyAndChannelId(umengKey,com.example.game)" }, Umeng.Analytics.Calls);
    }

    [Fact]
    public void OffAndroid_NoAds_SimulatesBannersAndClosableInterstitial()
    {
        // Without an SDK type the platform is not Android: IsNoAds is set, PlayVideo rewards at
        // once and no server request is made.
        var sdk = StartSdk(null);
        var watched = 0;
        CytarenSdk.PlayVideo(() => watched++);
        Assert.True(CytarenSdk.IsNoAds);
        Assert.Equal(1, watched);
        Assert.Empty(AdStatusServer.Requests);

        sdk.ShowBannerBottom();
        Host.Frame();
        var strip = Assert.Single(Host.Draws);
        // On the 800×600 screen the bottom banner is a 60-pixel blue strip at y 540. Showing the
        // top banner replaces it, since only one draw remains.
        Assert.Equal(new Rect(0, 540, 800, 60), strip.rect);
        Assert.Equal(Color.blue, ((Texture2D)strip.texture).GetPixel(0, 0));
        sdk.ShowBannerTop();
        Host.Frame();
        Assert.Equal(new Rect(0, 0, 800, 60), Assert.Single(Host.Draws).rect);

        sdk.CloseBanner();
        sdk.ShowInterstitial();
        Host.Frame();
        Assert.Equal(new Rect(0, 0, 800, 600), Assert.Single(Host.Draws).rect);
        // The click at (750, 30) falls in the interstitial's top-right area, and after two frames
        // nothing is drawn any more.
        Host.Click(750, 30);
        Host.Frame();
        Host.Frame();
        Assert.Empty(Host.Draws);
    }

    [Fact]
    public void Ads_OnAndroid_ReachJavaSide()
    {
        var sdk = StartSdk("VIVO");
        // ShowBigNativeTop checks readiness first, so answering 1 is what lets showBigNativeAd be
        // called. JavaCalls is cleared to drop the start-up calls.
        Host.JavaAnswers["isBigNativeAdReady"] = 1;
        Host.JavaCalls.Clear();
        sdk.ShowBannerBottom();
        sdk.ShowInterstitial();
        CytarenSdk.PlayVideo(null);
        sdk.ShowBigNativeTop();
        sdk.ShowNativeIcon();
        sdk.CloseBanner();
        // Bottom and top positions reach Java as 1 and 0.
        Assert.Equal(new[] { "showBanner(1)", "showInterstitialAd()", "playVideo()", "isBigNativeAdReady()", "showBigNativeAd(0)", "showNativeIcon()", "closeBanner()" }, Host.JavaCalls);
        sdk.ShowBannerTop();
        Host.Frame();
        // On Android the top banner is left to the Java side, so Unity draws nothing.
        Assert.Empty(Host.Draws);
    }

    [Fact]
    public void Callbacks_VideoSuccessOnce_PermissionResults_ToastAndQuit()
    {
        var sdk = StartSdk("VIVO");
        var watched = 0;
        CytarenSdk.PlayVideo(() => watched++);
        Assert.Equal(0, watched);
        sdk.WatchVideoSuccess();
        sdk.WatchVideoSuccess();
        // On Android the reward waits for WatchVideoSuccess, and a second success pays nothing
        // more. Exactly one kanshipin event is logged.
        Assert.Equal(1, watched);
        Assert.Single(Umeng.Analytics.Calls, c => c.StartsWith("Event(kanshipin,"));

        string result = null;
        sdk.RequestPermission(CytarenSdk.Permission.CAMERA, () => result = "granted", () => result = "denied");
        Assert.Null(result);
        sdk.OnPermissionResult("CAMERA,false");
        // Without a Java answer the request stays pending until OnPermissionResult brings
        // "CAMERA,false". Once requestPermission answers true, the granted callback runs at once.
        Assert.Equal("denied", result);
        Host.JavaAnswers["requestPermission"] = true;
        sdk.RequestPermission(CytarenSdk.Permission.CAMERA, () => result = "granted", null);
        Assert.Equal("granted", result);

        CytarenSdk.showToast("hi");
        sdk.OnQuitGame();
        // The toast and the quit both go through Java, and only the last three calls are compared.
        Assert.Equal(new[] { "makeText(java.lang.Object,hi,1)", "show()", "quitGame()" }, Host.JavaCalls.Skip(Host.JavaCalls.Count - 3));
    }

    [Fact]
    public void Huawei_UnreadyVideoShowsLoadingView_PurchaseUnpaidUntilDelivered()
    {
        var prefab = Host.Prefab("Loading");
        var loading = Host.Add<LoadingVideoAdsProcess>(prefab, "cnView", Host.Prefab("Cn", prefab.transform), "enView", Host.Prefab("En", prefab.transform));
        // The loading prefab has Cn and En child views. With isCn true, PlayVideo on HUAWEI shows
        // only the Cn view and does not call playVideo.
        var sdk = StartSdk("HUAWEI", "loadingAdPref", loading);
        Host.JavaAnswers["isCn"] = true;
        CytarenSdk.PlayVideo(null);
        Assert.True(LoadingVideoAdsProcess.Instance.cnView.activeSelf);
        Assert.False(LoadingVideoAdsProcess.Instance.enView.activeSelf);
        Assert.DoesNotContain("playVideo()", Host.JavaCalls);

        var paid = 0;
        sdk.RegisterIapDeliverProductAction("gems", () => paid++);
        sdk.Buy("gems");
        Assert.Contains("buy(gems)", Host.JavaCalls);
        Assert.Equal(0, paid);
        // Buy alone does not deliver. Invoking the private OnPurchaseSuccess by reflection is what
        // runs the action registered for gems.
        typeof(CytarenSdk).GetMethod("OnPurchaseSuccess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sdk, new object[] { "gems" });
        Assert.Equal(1, paid);
    }

    [Theory]
    [InlineData("1.2", "1.10", -1)]
    [InlineData("2.0", "1.9", 1)]
    [InlineData("1.0.3", "1.0.3", 0)]
    [InlineData("1.0", "1.0.0", 2)]
    [InlineData(null, "1.0", 3)]
    [InlineData("1.x", "1.0", 3)]
    public void CompareAppVersion_Answers(string v1, string v2, int expected)
    {
        // Segments compare as numbers, so 1.2 is below 1.10 (-1). A result of 2 means equal
        // segments but a different count, and 3 marks null or non-numeric input.
        Assert.Equal(expected, CytarenSdk.CompareAppVersion(v1, v2));
    }

    [Fact]
    public void CheatMode_CyclesRewardVideoAndSdkCheatAd()
    {
        // Ad-enable reply 4 turns cheat mode on. The PANGOLIN entry pairs a full-screen video with
        // a 30-second interval.
        AdStatusServer.AdEnableText = "4";
        var sdk = StartSdk("PANGOLIN", "commonCheatAds", new List<CommonCheatAd> { new CommonCheatAd(AdSdkType.PANGOLIN, AdType.FullScreenVideo, 30) });
        Host.JavaCalls.Clear();
        sdk.ShowInterstitial();   // reward video
        sdk.ShowBigNativeTop();   // the SDK's cheat ad
        sdk.ShowCommonCheatAd();  // both within their intervals
        Host.Run(31, 1);
        sdk.ShowCommonCheatAd();  // cheat ad again
        Host.Run(120, 1);
        sdk.ShowCommonCheatAd();  // reward video again
        // ShowCommonCheatAd plays nothing while both ads are within their intervals. After 31
        // seconds it plays the 30-second full video, and later the reward video, one ad per call.
        Assert.Equal(new[] { "playVideo()", "playFullVideo()", "playFullVideo()", "playVideo()" }, Host.JavaCalls.Where(c => c.StartsWith("play")));
    }

    [Fact]
    public void CommonCheatAd_LooksUpTheCurrentSdksEntry()
    {
        var sdk = StartSdk(null, "commonCheatAds", new List<CommonCheatAd> { new CommonCheatAd(AdSdkType.OPPO, AdType.Interstitial, 5), new CommonCheatAd(AdSdkType.VIVO, AdType.Native, 12) });
        // Off Android the lookup is expected to hit the VIVO entry. With that entry removed
        // nothing matches, so None and 0 come back.
        Assert.Equal(AdType.Native, CommonCheatAd.GetAdTypeBySdkType());
        Assert.Equal(12f, CommonCheatAd.GetTimeIntervalBySdkType());
        sdk.commonCheatAds.RemoveAt(1);
        Assert.Equal(AdType.None, CommonCheatAd.GetAdTypeBySdkType());
        Assert.Equal(0f, CommonCheatAd.GetTimeIntervalBySdkType());
    }
}
