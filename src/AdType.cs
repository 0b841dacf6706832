/// <summary>
/// The kinds of ad an SDK can show.
/// </summary>
public enum AdType
{
    None,
    Interstitial,
    FullScreenVideo,
    RewardVideo,
    Native
}
