using UnityEngine;

/// <summary>
/// The house ad, shown full screen when no network ad is at hand.
/// </summary>
public class OfflineAdsFullscreen : MonoBehaviour
{
    public string Link;

    public virtual void Click()
    {
        Application.OpenURL(Link);
    }
}
