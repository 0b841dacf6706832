/// <summary>
/// The ad SDKs the game can run on.
/// </summary>
public enum AdSdkType
{
    VIVO,
    OPPO,
    MOMOYU,
    ERSANSAN,
    HUAWEI,
    HEYGAME,
    MGC,
    PANGOLIN
}
