using System;
using UnityEngine;

namespace Game.GlobalComponent.HelpfulAds
{
    /// <summary>
    /// Offers help in return for watching a rewarded video.
    /// </summary>
    public class HelpfullAdsManager : MonoBehaviour
    {
        public static HelpfullAdsManager Instance { get; private set; }

        public bool IsReady
        {
            get
            {
                return CytarenSdk.Instance.IsVideoReady();
            }
        }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// done(true) is called once the video has been watched, and not at all otherwise.
        /// </summary>
        public void OfferAssistance(HelpfullAdsType type, Action<bool> done)
        {
            CytarenSdk.PlayVideo(() => done(true));
        }
    }
}
