/*
 * Ad settings for each SDK. The static getters use the entry whose sdkType equals
 * CytarenSdk.Instance.CurrentSdkType, and fall back to AdType.None and a 0 interval when none
 * matches.
 */
using System;

[Serializable]
public class CommonCheatAd
{
    public AdSdkType sdkType;
    public AdType adType;
    public float timeInterval;

    public CommonCheatAd(AdSdkType sdkType, AdType adType, float timeInterval)
    {
        this.sdkType = sdkType;
        this.adType = adType;
        this.timeInterval = timeInterval;
    }

    public static AdType GetAdTypeBySdkType()
    {
        var cheatAd = GetCurrent();
        return cheatAd != null ? cheatAd.adType : AdType.None;
    }

    public static float GetTimeIntervalBySdkType()
    {
        var cheatAd = GetCurrent();
        return cheatAd != null ? cheatAd.timeInterval : 0;
    }

    private static CommonCheatAd GetCurrent()
    {
        // Find returns the first match, so later duplicates are ignored.
        return CytarenSdk.Instance.commonCheatAds.Find(ad => ad.sdkType == CytarenSdk.Instance.CurrentSdkType);
    }
}
