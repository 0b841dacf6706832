/*
 * The kinds of help an ad can grant.
 */
namespace Game.GlobalComponent.HelpfulAds
{
    public enum HelpfullAdsType
    {
        FreeGems
    }
}
